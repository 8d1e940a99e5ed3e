using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward screen for opening chests: one paid chest that can be reopened at a rising cost, one
/// chest per key, or ten at once.
/// </summary>
public class WndChestReward : BaseWndSingleton<WndChestReward, WndChestRewardMono>
{
    /// <summary>
    /// openCost is -1 after a key open, so the paid branch in OpenOnClick never runs for key opens.
    /// </summary>
    int openType = 0;
    int openCount = 0;
    int openOriginal = 0;
    int openCost = 0;

    GameObject m_goFx = null;

    public override void OnInit(WndChestRewardMono _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnReturn, OnClose);
        CommonFunction.SetButtonClick(mono.btnOpen, OpenOnClick);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        CommonFunction.SetTxt(mono.TxtTitle, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2085));

        CommonFunction.SetTxt(mono.txtOpen, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2018));

        CommonFunction.SetTxt(mono.txtReturn, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1107));

        mono.transform.SetAsLastSibling();

        mono.goKey.SetVisible(false);
    }

    /// <summary>
    /// count is how many paid opens in a row this is; it scales the cost of the next open through
    /// CalcOpenCost.
    /// </summary>
    public void OpenChest(int type, int diamond, int count = 1, bool banAgain = false)
    {
        OnOpen();

        openType = type;
        openCount = count;
        openOriginal = diamond;
        // openCount must be set before this call because CalcOpenCost reads the field, not a
        // parameter.
        openCost = CalcOpenCost(type, diamond);

        DropData data = GetDrop(type);
        ShowReward(data);

        // banAgain hides the open button and leaves the cost, original price and key objects as
        // they were.
        if (banAgain)
            mono.btnOpen.SetVisible(false);
        else
        {
            mono.btnOpen.SetVisible(true);

            mono.goCost.SetVisible(true);
            mono.goOriginal.SetVisible(true);
            mono.goKey.SetVisible(false);
        }
    }
    public void OpenChestByKey(int type, bool openAgain = true)
    {
        OnOpen();

        openType = type;
        openCost = -1;
        // The key is used up before the drop is rolled; type 1 uses ChestKey_1 and every other
        // type uses ChestKey_2.
        if(type == 1)
        {
            --PlayerData.Instance.ChestKey_1;

            // Opening again is offered only while at least one key of the same type is left after
            // this one.
            if (openAgain)
                openAgain = PlayerData.Instance.ChestKey_1 > 0;
        }
        else
        {
            --PlayerData.Instance.ChestKey_2;

            if (openAgain)
                openAgain = PlayerData.Instance.ChestKey_2 > 0;
        }

        Messenger<int>.Broadcast("RefreshKeyState", type);

        if (openAgain)
        {
            mono.btnOpen.SetVisible(true);

            mono.goCost.SetVisible(false);
            mono.goOriginal.SetVisible(false);
            mono.goKey.SetVisible(true);
            mono.imageKey.SetSprite("Main_Atlas", type == 1 ? "Icon_Key_1" : "Icon_Key_2");
        }
        else
            mono.btnOpen.SetVisible(false);

        // The button state is set before ShowReward, so a missing reward that closes the window in
        // ShowReward still leaves the key used.
        DropData data = GetDrop(type);
        ShowReward(data);
    }

    private List<DropData> drops = new List<DropData>();
    public void OpenChest_Ten(int type)
    {
        OnOpen();

        openType = type;

        mono.btnOpen.SetVisible(false);
        mono.goReward.SetVisible(false);
        mono.goRewardItem.SetVisible(false);
        mono.goRewardItems.SetVisible(true);
        mono.goButton.SetVisible(false);

        RewardData data;

        drops.Clear();
        // Each of the ten drops counts as one chest for the season pass, so a ten-pack reports
        // ten.
        for (int i = 0; i < 10; i++)
        {
            drops.Add(GetDrop(openType));
            SeasonPass.Broadcast(SeasonPass.TaskType.OpenChest_Total, null, 1);
        }

        for (int i = 0; i < drops.Count; i++)
        {
            DropData item = drops[i];
            data = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(item.RewardId);
            // Items start hidden and PlayRewardsAnim turns them on one at a time; wndItems must
            // hold at least ten entries.
            mono.wndItems[i].gameObject.SetActive(false);
            mono.wndItems[i].SetData(data);

            mono.wndItems[i].AttachFx(0);

            CommonFunction.AddNewReward(data, 1, _from: "WndChestReward");
        }

        PlayChestFx(openType == 1 ? "Chest1_Open" : "Chest2_Open");

        PlayRewardsAnim();
    }

    /// <summary>
    /// For example, with original 100: type 1 costs 90; type 2 costs 80 on the first open and 60
    /// from the second open on, because openCount is capped at 2.
    /// </summary>
    private int CalcOpenCost(int type, int original)
    {
        if(type == 1)
            return original - 10;
        else
            return original - 10 * type * Mathf.Min(openCount, 2);
    }

    private DropData GetDrop(int type)
    {
        int Lv = PlayerData.Instance.Level;
        DropData drop = BaseRefDataSingleton<RefDropList, DropData>.Instance.Random(type, Lv);
        return drop;
    }

    private void ShowReward(DropData data)
    {
        mono.goReward.SetVisible(false);
        mono.goButton.SetVisible(false);

        mono.goRewardItem.SetVisible(true);
        mono.goRewardItems.SetVisible(false);

        RewardData item = null;
        // While ChestIsUnLock is set, a type 1 chest always gives card 11003 and neither rolls the
        // drop nor reports to the season pass.
        if (WndToutorial.ChestIsUnLock && openType == 1)
        {
            item = new RewardData() { RewardType = (int)RewardType.Card, RewardParam = "11003" };
        }
        else
        {
            SeasonPass.Broadcast(SeasonPass.TaskType.OpenChest_Total, null, 1);
            item = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(data.RewardId);
        }


        // If a reward id is not in the reward table, the error is logged and the window closes
        // without granting anything.
        if (item == null)
        {
            Debug.LogError(string.Concat("Can't find reward ", data.RewardId));
            OnClose();
            return;
        }

        mono.wndItem.SetData(item);
        mono.wndItem.AttachFx(0);

        CommonFunction.AddNewReward(item, 1, _from: "WndChestReward");

        CommonFunction.SetTxt(mono.txtCost, string.Concat(openCost));
        // The original price is shown struck through in red next to the reduced cost.
        CommonFunction.SetTxt(mono.txtOriginal, string.Format("<s color=@{0}>{1}</s>", "FF0000", openOriginal));


        PlayChestFx(openType == 1 ? "Chest1_Open" : "Chest2_Open");

        PlayRewardAnim();
    }

    private void PlayChestFx(string fxName)
    {
        GameObject _goFx = Loader.GetUIFx<GameObject>(fxName);
        if (_goFx == null)
        {
            return;
        }
        // PlayRewardAnim and PlayRewardsAnim shrink transFx to 0, so it is reset to full size
        // before each new effect.
        mono.transFx.localScale = Vector3.one;
        m_goFx = GameObject.Instantiate(_goFx);
        m_goFx.transform.SetParent(mono.transFx);
        m_goFx.transform.localPosition = new Vector3(0, 0, 0);
        m_goFx.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void PlayRewardAnim()
    {
        Sequence sequence = DOTween.Sequence();
        // The 1.2 second wait lets the chest opening effect play before the reward appears.
        sequence.AppendInterval(1.2f);
        sequence.Append(mono.wndItem.transform.DOScale(1.2f, 0.3f).OnStart(
        () =>
        {
            // The texts are hidden and faded out here and then faded back in one by one later in
            // the sequence.
            mono.wndItem.txtName.SetVisible(false);
            mono.wndItem.txtNum.SetVisible(false);
            mono.wndItem.txtDesc.SetVisible(false);

            mono.goReward.SetVisible(true);

            if (mono.wndItem.txtName)
                mono.wndItem.txtName.transform.localScale = Vector3.one * 1.2f;
            if (mono.wndItem.txtNum)
            {
                mono.wndItem.txtNum.DOFade(0, 0.1f);
            }
            if (mono.wndItem.txtDesc)
            {
                mono.wndItem.txtDesc.DOFade(0, 0.1f);
            }
            if (mono.goButton)
                mono.goButton.transform.localScale = Vector3.zero;
        }));
        sequence.Append(mono.wndItem.transform.DOScale(1, 0.3f));
        sequence.Append(mono.wndItem.txtName.transform.DOScale(1, 0.25f).OnStart(() => { mono.wndItem.txtName.SetVisible(); }));
        // Empty count or description texts are skipped so the sequence does not pause on a blank
        // line.
        if (mono.wndItem.txtNum && !string.IsNullOrEmpty(mono.wndItem.txtNum.text))
            sequence.Append(mono.wndItem.txtNum.DOFade(1, 0.25f).OnStart(() => { mono.wndItem.txtNum.SetVisible(); }));
        if (mono.wndItem.txtDesc && !string.IsNullOrEmpty(mono.wndItem.txtDesc.text))
            sequence.Append(mono.wndItem.txtDesc.DOFade(1, 0.25f).OnStart(() => { mono.wndItem.txtDesc.SetVisible(); }));
        sequence.Append(mono.transFx.DOScale(0, 0.25f).OnComplete(() =>
        {
            if (m_goFx)
            {
                GameObject.Destroy(m_goFx);
            }
        }));
        sequence.Append(mono.goButton.transform.DOScale(1, 0.25f).OnStart(() => { mono.goButton.SetVisible(); }));
        sequence.Play();
    }
    /// <summary>
    /// Multiple
    /// </summary>
    private void PlayRewardsAnim()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(1.2f);
        sequence.Append(mono.wndItem.transform.DOScale(1.2f, 0.3f)
            .OnStart(() =>
            {
                mono.goReward.SetVisible(true);

                if (mono.goButton)
                    mono.goButton.transform.localScale = Vector3.zero;
            }).OnComplete(() =>
            {
                // The effect is shrunk and destroyed outside the sequence, so it runs at the same
                // time as the item reveals.
                mono.transFx.DOScale(0, 0.25f).OnComplete(() =>
                {
                    if (m_goFx)
                    {
                        GameObject.Destroy(m_goFx);
                    }
                });
            }));
        for (int i = 0; i < mono.wndItems.Length; i++)
        {
            WndItemRewardMono item = mono.wndItems[i];

            if (item == null)
                continue;

            // The lambda captures a fresh local for each pass, so each tween turns on its own
            // item.
            sequence.Append(item.transform.DOScale(1.2f, 0.3f).OnStart(() => { item.gameObject.SetActive(true); }));
            sequence.Append(item.transform.DOScale(1, 0.3f));

        }
        sequence.Append(mono.goButton.transform.DOScale(1, 0.25f).OnStart(() => { mono.goButton.SetVisible(); }));
        sequence.Play();
    }

    private void OpenOnClick()
    {
        // A visible key icon means the last open used a key, so the next open also uses a key.
        if(mono.goKey.activeSelf)
        {
            OpenChestByKey(openType);
            return;
        }

        // Costs of zero or less, including the -1 set for key opens, do nothing here.
        if(openCost > 0)
        {
            CommonFunction.ProcessingPlayerCT(openCost, false, Vector3.zero, () =>
            {
                // The pre-increment makes the next open count as one more, which raises the cost
                // for types other than 1.
                OpenChest(openType, openOriginal, ++openCount, false);
            }, true, "WndChestReward");
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        WndToutorial.CheckStep();
    }
}

public class WndChestRewardMono : BaseMono
{
    public Transform transFx;
    public TextMeshProUGUI TxtTitle = null;

    [Space]
    public GameObject goReward;
    public GameObject goRewardItem;
    public WndItemRewardMono wndItem;

    public GameObject goRewardItems;
    public WndItemRewardMono[] wndItems;

    [Space]
    public GameObject goButton;
    public Button btnOpen;
    public TextMeshProUGUI txtOpen;
    public GameObject goCost;
    public TextMeshProUGUI txtCost;
    public GameObject goOriginal;
    public TextMeshProUGUI txtOriginal;
    public GameObject goKey;
    public Image imageKey;
    public Button btnReturn;
    public TextMeshProUGUI txtReturn;
}
