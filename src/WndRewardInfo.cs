using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// Reward details dialog. It is either an info-only view for one reward, or a claim view whose
/// callback receives multiplier 1, or 2 after an ad.
/// </summary>
public class WndRewardInfo : BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>
{
    List<WndItemRewardMono> lstReward = new List<WndItemRewardMono>();

    private Action<float> callback;

    public override void OnInit(WndRewardInfoMono _T2)
    {
        base.OnInit(_T2);
        lstReward.Clear();

        CommonFunction.SetButtonClick(mono.btnClose, (obj) => OnClose());
        CommonFunction.SetButtonClick(mono.btnAdRecv, (obj) =>
        {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_Quest_Double, new Callback(() =>
            {
                // The doubled claim happens only inside the ad callback.
                RecvReward(2);
            }));
        });
        CommonFunction.SetButtonClick(mono.btnRecv, (obj) => RecvReward());
    }

    public override void OnOpen()
    {
        base.OnOpen();
        LayoutRebuilder.ForceRebuildLayoutImmediate(mono.transform as RectTransform);

        CommonFunction.SetTxt(mono.txtRecv, 1016);
    }

    /// <summary>
    /// The title is taken from the first item's name, and the item's own name is then cleared so it
    /// is not shown twice.
    /// </summary>
    public void Show(int rewardId, int tip = 0)
    {
        SetData(rewardId.ToString());
        mono.txtTitle.SetTxt(mono.wndItemReward.txtName.text);
        mono.wndItemReward.txtName.SetTxt(string.Empty);
        mono.txtTip.SetTxt(tip);
        mono.goBtn.SetVisible(false);
        mono.goSpace.SetVisible(true);
        OnOpen();
    }

    public void ShowTimerTaskReward(string reward, float multiple, Action<float> cb)
    {
        SetData(reward, multiple);
        mono.txtTip.SetTxt(string.Empty);
        mono.txtTitle.SetTxt(2118);
        for (int i = 0; i < lstReward.Count; i++)
        {
            lstReward[i].txtDesc.SetTxt(string.Empty);
        }
        mono.goBtn.SetVisible(true);
        mono.txtAdRecv.SetTxt(1019);
        mono.btnRecv.SetVisible(true);
        mono.goSpace.SetVisible(false);
        callback = cb;
        OnOpen();
    }

    /// <summary>
    /// Offers only the ad button, labelled with the normal claim text. The plain claim button is
    /// hidden.
    /// </summary>
    public void ShowExtraReward(string reward, float multiple, Action<float> cb)
    {
        SetData(reward, multiple);
        mono.txtTip.SetTxt(string.Empty);
        mono.txtTitle.SetTxt(2179);
        for (int i = 0; i < lstReward.Count; i++)
        {
            lstReward[i].txtDesc.SetTxt(string.Empty);
        }
        mono.goBtn.SetVisible(true);
        mono.txtAdRecv.SetTxt(1016);
        mono.btnRecv.SetVisible(false);
        mono.goSpace.SetVisible(false);
        callback = cb;
        OnOpen();
    }

    /// <summary>
    /// data holds reward ids separated by '|'. Counts above 1 are shown scaled and floored, so 3
    /// with multiple 1.5 shows x4. Counts of 1 are left unchanged.
    /// </summary>
    void SetData(string data, float multiple = 1)
    {
        Transform par = mono.wndItemReward.transform.parent;
        int[] rewardsId = data.ToInts('|');
        for (int i = 0; i < rewardsId.Length; i++)
        {
            WndItemRewardMono wndItem = CommonFunction.GetNewItem(ref lstReward, i, par);
            wndItem.SetData(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(rewardsId[i]), true, 0, "");
            if (multiple != 1 && wndItem.Num > 1)
            {
                wndItem.txtNum.SetTxt("x" + Mathf.FloorToInt(wndItem.Num * multiple));
            }
            wndItem.gameObject.SetActive(true);
        }

        for (int i = rewardsId.Length; i < lstReward.Count; i++)
        {
            lstReward[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The window closes first, then the callback receives the multiplier.
    /// </summary>
    void RecvReward(float multiple = 1)
    {
        OnClose();
        callback?.Invoke(multiple);
    }
}
