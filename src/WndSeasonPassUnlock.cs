using System;
using DG.Tweening;
using SuperScrollView;
using UnityEngine;

/// <summary>
/// Confirmation window for buying the premium pass for 1000 of the player's currency.
/// </summary>
public class WndSeasonPassUnlock : BaseWndSingleton<WndSeasonPassUnlock, WndSeasonPassUnlockMono>
{
    public override void OnInit(WndSeasonPassUnlockMono _T2)
    {
        base.OnInit(_T2);

        //关闭按钮
        CommonFunction.SetButtonClick(mono.btnClose, new Action<object>(i => { OnClose(); }));
        //解锁按钮
        CommonFunction.SetButtonClick(mono.btnUnlock, new Action<object>(UnlockOnClick));
    }

    public override void OnOpen()
    {
        base.OnOpen();

        // Once the pass is unlocked the button is greyed; UnlockOnClick also returns early in that
        // case, so a second purchase cannot happen.
        CommonFunction.SetGray(mono.btnUnlock, BasePrefData<SeasonPass>.Instance.UnLock);

        // The shown price must stay the same as the amount charged in UnlockOnClick.
        CommonFunction.SetTxt(mono.txtUnlockCost, 1000.ToString());

        if (mono.txtUnlockCost)
        {
            // Rebuilds the layout at once so the cost text and its icon fit the new text width in
            // this same frame.
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(mono.txtUnlockCost.rectTransform);
        }
    }

    #region Private

    private void UnlockOnClick(object obj)
    {
        if (BasePrefData<SeasonPass>.Instance.UnLock) { return; }

        // The unlock and the close happen only inside the success callback; if the charge fails
        // the call returns false and only the fail sound plays.
        if (!CommonFunction.ProcessingPlayerCT(1000,
        false,
        Vector3.zero,
        () =>
        {
            AudioManager.Instance.PlaySound(AudioManager.Sound_Ok);
            BasePrefData<SeasonPass>.Instance.PurchaseForUnLock();
            OnClose();
        },
        true,
        "购买通行证"))
        {
            //购买失败
            AudioManager.Instance.PlaySound(AudioManager.Sound_Fail);
        }
    }
    #endregion
}
