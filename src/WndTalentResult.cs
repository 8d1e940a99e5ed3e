using System;
using UnityEngine;

/// <summary>
/// Result popup for a talent upgrade. Close hands the id back to WndTalent to redraw the cell and
/// lift the input blocker.
/// </summary>
public class WndTalentResult : BaseWndSingleton<WndTalentResult, WndTalentResultMono>
{
    private Action<int> callback;
    private int id;

    public override void OnInit(WndTalentResultMono _T2)
    {
        base.OnInit(_T2);
        CommonFunction.SetButtonClick(this.mono.btnClose, (obj) => { Close(); });
        CommonFunction.SetButtonClick(this.mono.btnRetry, delegate (object obj)
        {
            // After the ad, the level just gained is taken back and a new random upgrade runs.
            // Close is skipped, so the blocker stays up for the new roulette.
            AdsManager.instance.ShowRewardVideo(ADType.Ads_TalentRetry, new Callback(() =>
            {
                OnClose();
                BasePrefData<TalentData>.Instance.Demotion(this.id);
                WndTalent.Instance.UpgradeTalent();
            }));
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        CommonFunction.SetTxt(this.mono.txtClose, 1108);
        CommonFunction.SetTxt(this.mono.txtRetry, 2186);
        // Retry is hidden while the talent level is 1, so the first guaranteed upgrade of talent 1
        // cannot be re-rolled.
        this.mono.btnRetry.SetVisible(BasePrefData<TalentData>.Instance.Level > 1);
    }

    public void Show(int id, Sprite icon, Action<int> cb)
    {
        this.mono.itemTalent.SetData(id);
        this.mono.itemTalent.imgIcon.sprite = icon;
        this.id = id;
        this.callback = cb;
        OnOpen();
    }

    public void Close()
    {
        OnClose();
        if (this.callback != null)
        {
            this.callback(this.id);
        }
    }
}
