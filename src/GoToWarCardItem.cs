using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One battle slot: empty, locked until a chapter unlocks it, or holding a card that can shake in
/// edit mode.
/// </summary>
public class GoToWarCardItem : MonoBehaviour
{
    protected int index;
    public GameObject Lock;
    public TextMeshProUGUI LockTxt;
    public GameObject Empty;
    protected PrepareCard data;

    protected BaseCardItemUI cardItem;

    GoToWarCards manager;

    public PrepareCard Data
    {
        get { return data; }
    }

    void Start()
    {
        CommonFunction.SetButtonClick(Lock, Invoke_BacClick);
    }

    public void SetData(int index, GoToWarCards manager)
    {
        this.index = index;
        this.manager = manager;
        StopShake();

        // The saved card for this slot index; null or CardId 0 means the slot is empty.
        data = BasePrefData<PrepareWarData>.Instance.PrepareCards.Find((i) => { return i.Index == index; });

        RefresuUI();
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    public void RefresuUI()
    {
        if (data == null || data.CardId == 0)
        {
            if (cardItem != null)
            {
                // Destroyed immediately so a new card view created in the same frame does not
                // overlap it.
                DestroyImmediate(cardItem.gameObject);
                cardItem = null;
            }

            // Slots at or above the unlock count are locked; the text names the first chapter
            // whose slot count reaches index + 1.
            if (index >= GameControl.Instance.MaxGoToWarCount)
            {
                Lock.gameObject.SetActive(true);
                Empty.gameObject.SetActive(false);
                for (int i = 1; i < GameControl.Instance.MaxChapterId; i++)
                {
                    if (GameControl.Instance.GetGoToWarCount(i) == index + 1)
                    {
                        LockTxt.text = string.Format(
                            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40052), i);
                        break;
                    }
                }

                return;
            }

            Empty.gameObject.SetActive(true);
            Lock.gameObject.SetActive(false);
            return;
        }

        if (cardItem == null)
        {
            cardItem = Instantiate(Loader.Get<GameObject>("Prefab/UI/BaseCardItemUI")).GetComponent<BaseCardItemUI>();
            cardItem.transform.SetParent(transform);
            cardItem.transform.localPosition = new Vector3(0f, -102f, 0f);
            cardItem.transform.localScale = Vector3.one;
        }

        cardItem.SetData(data.CardId, Invoke_Click, cardItem, transform, 0.7f);

        Lock.gameObject.SetActive(false);
        Empty.gameObject.SetActive(false);
    }

    void Invoke_BacClick(object obj)
    {
    }


    #region 晃动逻辑

    System.Action<BaseCardItemUI> shakeClickCallback;

    /// <summary>
    /// 开始晃动
    /// </summary>
    /// <param name="shakeClickCallback">晃动状态下的点击回调</param>
    public void StartShake(System.Action<BaseCardItemUI> shakeClickCallback)
    {
        this.shakeClickCallback = shakeClickCallback;
        // Any running tween is killed first so loops do not stack; the random period of 0.09 to
        // 0.11 s keeps slots out of step.
        transform.DOKill();
        transform.localEulerAngles = new Vector3(0f, 0f, -1.2f);
        transform.DOLocalRotate(new Vector3(0f, 0f, 1.2f), Random.Range(0.09f, 0.11f)).SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.Linear);
        shaking = true;
    }

    /// <summary>
    /// 结束晃动
    /// </summary>
    public void StopShake()
    {
        // Rotation eases back to zero over 0.08 s instead of snapping.
        transform.DOKill();
        transform.DOLocalRotate(Vector3.zero, 0.08f).SetEase(Ease.Linear);
        shaking = false;
    }

    #endregion


    #region 点击晃动卡牌逻辑
    protected bool shaking;

    /// <summary>
    /// While shaking, a click goes to the edit callback; otherwise it opens the card popup.
    /// </summary>
    void Invoke_Click(object obj)
    {
        if (shaking)
        {
            if(shakeClickCallback != null)
                shakeClickCallback(cardItem);
        }
        else
        {
            if (cardItem != null)
                BaseWndSingleton<WndCard, WndCardMono>.Instance.mono.ClickCardPopPanel.Open(cardItem.dataId, cardItem.transform as RectTransform, 356, cardItem);
        }
    }
    #endregion
}
