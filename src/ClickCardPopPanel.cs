using UnityEngine;

/// <summary>
/// Pop-up menu over a card, with Info, Use (add to lineup) and Remove (take out of lineup).
/// </summary>
public class ClickCardPopPanel : MonoBehaviour
{
    private BaseCardItemUI cardItem;
    public RectTransform Bac;
    protected int cardId;
    protected RectTransform rectParent;

    public GameObject InfoBtn;
    public GameObject UseBtn;
    public GameObject RemoveBtn;

    protected bool onlyInfoBtn;
    private CustomDepth customDepth;
    protected int openFrame;

    public void Init()
    {
        CommonFunction.SetButtonClick(InfoBtn, Invoke_Info);
        CommonFunction.SetButtonClick(UseBtn, Invoke_Use);
        CommonFunction.SetButtonClick(RemoveBtn, Invoke_Remove);
    }

    public void Open(int cardId,RectTransform rect,int order,BaseCardItemUI cardItem, bool onlyInfoBtn = false)
    {
        this.cardItem = cardItem;
        this.cardId = cardId;
        this.rectParent = rect;
        this.onlyInfoBtn = onlyInfoBtn;

        gameObject.SetActive(true);

        
        // Any depth override from a previous open is dropped before the panel moves to a new card.
        if (customDepth != null)
        {
            customDepth.RemoveDepth();
            customDepth = null;
        }
        transform.SetParent(rect);
        (transform as RectTransform).SetAsFirstSibling();
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;

        // The card's CustomDepth is reused or added, and given the requested order so the card
        // draws above its neighbours.
        customDepth = rect.GetComponent<CustomDepth>();
        if (customDepth==null)
        {
            customDepth = rect.gameObject.AddComponent<CustomDepth>();
        }
        customDepth.order = order;
        customDepth.OnRefresh();
        

        RefreshUI();
        // The frame of opening is stored so the same mouse release that opened the panel does not
        // close it in LateUpdate.
        openFrame = Time.frameCount;
    }

    public void Close()
    {
        if(customDepth!=null)
        {
            customDepth.RemoveDepth();
            customDepth = null;
        }
        gameObject.SetActive(false);
        // Returned under the card window so it survives when the card it sat on is destroyed.
        transform.SetParent(WndCard.Instance.mono.transform);
    }

    private void LateUpdate()
    {
        // While a guide runs, clicks outside never close the panel.
        if (GuideManager.Instance.IsGuiding()) return;
        if (Input.GetMouseButtonUp(0) && Time.frameCount != openFrame)
        {
            Close();
        }
    }

    private void RefreshUI()
    {
        if(BasePrefData<PrepareWarData>.Instance.PrepareCards.Find(i=>i.CardId==cardId)==null)
        {
            UseBtn.SetActive(onlyInfoBtn?false:true);
            RemoveBtn.SetActive(false);
        }
        else
        {
            UseBtn.SetActive(false);
            RemoveBtn.SetActive(onlyInfoBtn?false:true);
        }
        
        // Cards at level 0 cannot join or leave the lineup, so both buttons hide and the
        // background shrinks.
        if(BasePrefData<CardData>.Instance.Get(cardId).Lv==0)
        {
            Bac.offsetMin = new Vector2(Bac.offsetMin.x, -128.5f);
            UseBtn.SetActive(false);
            RemoveBtn.SetActive(false);
        }
        else
        {
            Bac.offsetMin = new Vector2(Bac.offsetMin.x, -265.5f);
        }

        if(onlyInfoBtn)
        {
            Bac.sizeDelta = new Vector2(Bac.sizeDelta.x, 494.6f);
        }
        else
        {
            Bac.sizeDelta = new Vector2(Bac.sizeDelta.x, 603.1f);
        }
    }

    private void Invoke_Info(object obj)
    {
        // IDs up to 10000 are monsters; the rest are skills.
        if (cardId <= 10000)
        {
            MonsterData data = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(cardId);
            WndUtil.OpenWnd("WndCardDetail", MgrMainUI.Ins.TopPanel);
            WndCardDetail.Instance.SetData(data, true);
            
        }
        else
        {
            SkillConfigData data = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(cardId);
            WndUtil.OpenWnd("WndSkillDetail", MgrMainUI.Ins.TopPanel);
            WndSkillDetail.Instance.SetData(data, true);
        }
        Close();
    }

    private void Invoke_Use(object obj)
    {
        // With the lineup full, a swap is broadcast for the clicked card; AddDataAndSave and Close
        // still run after it.
        if(BasePrefData<PrepareWarData>.Instance.PrepareCards.Count == GameControl.Instance.MaxGoToWarCount)
        {
            //当前卡牌库已满，交换
            Messenger<int>.Broadcast("SWAP_GO_TO_WAR", cardItem.dataId);
            Close();
        }
        BasePrefData<PrepareWarData>.Instance.AddDataAndSave(cardId);
        Close();
    }

    private void Invoke_Remove(object obj)
    {
        // Closes first so the pop-up is gone before the lineup data changes.
        Close();
        BasePrefData<PrepareWarData>.Instance.RemoveDataAndSave(cardId);
    }



}
