using System;
using System.Collections.Generic;

using DG.Tweening;
using UnityEngine;

/// <summary>
/// Level-progress reward track. It shows a horizontally scrolling list of levels, and the reward
/// for the selected entry is claimed normally or through a rewarded ad.
/// </summary>
public class WndPassReward : BaseWndSingleton<WndPassReward, WndPassRewardMono>
{
    readonly List<LevelConfigData> lstPassReward = new List<LevelConfigData>();
    readonly List<WndItemRewardMono> lstReward = new List<WndItemRewardMono>();
    readonly List<RewardData> lstData = new List<RewardData>();
    int current;

    /// <summary>
    /// Handlers are wired once here. The lists are cleared so a re-created window starts empty. The
    /// IAP claim option is always hidden.
    /// </summary>
    public override void OnInit(WndPassRewardMono _T2)
    {
        base.OnInit(_T2);
        CommonFunction.SetButtonClick(mono.btnClose, (go) => OnClose());
        mono.goRecv_IAP.SetVisible(false);
        CommonFunction.SetButtonClick(mono.btnRecv.gameObject, RecvOnClick);
        CommonFunction.SetButtonClick(mono.btnAdRecv, AdRecvOnClick, false);
        mono.scrollView.onItemRender.AddListener(OnItemRender);
        lstReward.Clear();
        lstPassReward.Clear();
    }

    void ShowRecvButton(bool value)
    {
        mono.goRecv.SetVisible(value);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        CommonFunction.SetTxt(mono.txtTitle, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2028));
        CommonFunction.SetTxt(mono.txtReward, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2031));
        CommonFunction.SetTxt(mono.txtRecv, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1016));
        CommonFunction.SetTxt(mono.txtAdRecv, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1019));
        CommonFunction.SetTxt(mono.txtRecv_IAP, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1014));

        RefreshData();
    }

    /// <summary>
    /// The level list is built only while it is empty. Later opens reuse it and only recompute the
    /// selected index and scroll position.
    /// </summary>
    void RefreshData()
    {
        if (lstPassReward.Count == 0)
        {
            for (int i = BasePrefData<PlayerData>.Instance.LastReward; i <= BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.LastLevel; i++)
            {
                LevelConfigData data = BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.Get(i);
            }

            mono.scrollView.numItems = (uint)lstPassReward.Count;
        }

        // Selects the entry after the last claimed level, capped at the last entry. If LastReward
        // is not in the list, FindIndex returns -1 and the selection becomes 0.
        current = Mathf.Min(lstPassReward.Count - 1, lstPassReward.FindIndex(x => x.Level == BasePrefData<PlayerData>.Instance.LastReward) + 1);

        RefreshState();
        mono.scrollView.content.anchoredPosition = GetContentPos(current);
        mono.scrollView.ForceRefresh();
    }

    void OnItemRender(int index, Transform transform)
    {
        var wndItem = transform.GetComponent<WndItemLevelMono>();
        SetItemData(wndItem, lstPassReward[index]);
    }

    void SetItemData(WndItemLevelMono wndItem, LevelConfigData data)
    {
        wndItem.txtLevel.SetTxt(data.Level.ToString());
        wndItem.txtChapter.SetTxt(2025, 1);
    }

    /// <summary>
    /// Scrolls so that entry index sits one slot in from the start. With item width 200 and spacing
    /// 20, index 3 gives x = 220 * (1 - 3) = -440. The current y is kept.
    /// </summary>
    Vector2 GetContentPos(int index)
    {
        return new Vector2((mono.scrollView.itemSize.x + mono.scrollView.space.x) * (1 - index), mono.scrollView.content.anchoredPosition.y);
    }

    /// <summary>
    /// There are three states. An already claimed entry shows a tip and no button. A passed level,
    /// or a cleared game, shows the claim button. Any other entry shows a tip naming the level to
    /// reach.
    /// </summary>
    void RefreshState()
    {
        LevelConfigData data = lstPassReward[current];
        if (data.Level == BasePrefData<PlayerData>.Instance.LastReward)
        {
            CommonFunction.SetTxt(mono.txtRecvTip, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1021));
            ShowRecvButton(false);
        }
        else if (data.Level < BasePrefData<PlayerData>.Instance.CurrentLevel || BasePrefData<PlayerData>.Instance.GameClear)
        {
            CommonFunction.SetTxt(mono.txtRecvTip, string.Empty);
            ShowRecvButton(true);
        }
        else
        {
            CommonFunction.SetTxt(mono.txtRecvTip, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2032, 1, data.Level));
            ShowRecvButton(false);
        }

        CommonFunction.SetTxt(mono.txtDesc, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2029, 1, data.Level));
        ShowRewardItem("");
    }

    /// <summary>
    /// Drops are reward ids separated by ';'. Empty entries and ids with no reward record are
    /// skipped.
    /// </summary>
    void ShowRewardItem(string drops)
    {
        lstData.Clear();
        string[] dropArray = drops.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < dropArray.Length; i++)
        {
            RewardData rewardData = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(dropArray[i].ToInt());
            if (rewardData != null)
            {
                lstData.Add(rewardData);
            }
        }

        // Item views are pooled. The template from the mono is the first slot, extra slots are
        // cloned into the grid, and surplus slots are hidden rather than destroyed.
        if (lstReward.Count == 0)
        {
            lstReward.Add(mono.rewardMono);
        }

        for (int i = 0; i < lstData.Count; i++)
        {
            if (i >= lstReward.Count)
            {
                WndItemRewardMono wndItem = UnityEngine.Object.Instantiate(mono.rewardMono);
                wndItem.transform.SetParent(mono.tranRewardGird);
                wndItem.transform.localPosition = Vector3.zero;
                wndItem.transform.localScale = Vector3.one;
                lstReward.Add(wndItem);
            }

            lstReward[i].SetData(lstData[i], true, 0);
            lstReward[i].gameObject.SetActive(true);
        }

        for (int i = lstData.Count; i < lstReward.Count; i++)
        {
            lstReward[i].gameObject.SetActive(false);
        }
    }

    void RecvOnClick(object go)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(mono.btnRecv.transform.position, true);
        RecvReward(1);
    }

    void AdRecvOnClick()
    {
        // The reward is granted only inside the ad callback, so an unfinished ad grants nothing.
        AdsManager.instance.ShowRewardVideo(ADType.Ads_Common_StageReward, new Callback(() =>
        {
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(mono.btnAdRecv.transform.position, false);
            RecvReward(2);
        }));
    }

    /// <summary>
    /// type is passed to AddNewReward: 1 for a normal claim, 2 for an ad claim. The reward grid
    /// stays hidden while the content tweens to the next entry after the delay.
    /// </summary>
    void RecvReward(int type, float delay = 1f, float moveTm = 0.5f)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            CommonFunction.AddNewReward(lstData[i], type, null, "WndPassReward");
        }

        ShowRecvButton(false);
        mono.tranRewardGird.gameObject.SetActive(false);
        // LastReward is saved before advancing, so the RefreshState run after the tween sees the
        // entry as claimed.
        BasePrefData<PlayerData>.Instance.LastReward = lstPassReward[current].Level;
        current = Mathf.Min(current + 1, lstPassReward.Count - 1);
        DOTween.To(() => mono.scrollView.content.anchoredPosition, x => mono.scrollView.content.anchoredPosition = x, GetContentPos(current), moveTm).SetDelay(delay).OnComplete(() =>
        {
            RefreshState();
            mono.tranRewardGird.gameObject.SetActive(true);
        });
    }
}
