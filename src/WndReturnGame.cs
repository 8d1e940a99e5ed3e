using UnityEngine;

/// <summary>
/// Prompt to resume a saved run. OK keeps the saved progress. Cancel clears it and then runs the
/// tutorial step check.
/// </summary>
public class WndReturnGame : BaseWndSingleton<WndReturnGame, WndReturnGameMono>
{
    public override void OnOpen()
    {
        base.OnOpen();
        mono.DescTxt.SetTxt(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2177));
        mono.BtnOKTxt.SetTxt(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1108));
        mono.BtnCancelTxt.SetTxt(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1109));
        // Handlers are assigned again on each open.
        CommonFunction.SetButtonClick(mono.BtnOk, OnBtnOK);
        CommonFunction.SetButtonClick(mono.BtnCancel, OnBtnCancel);
    }

    private void OnBtnOK(object go)
    {
        OnClose();
    }

    private void OnBtnCancel(object go)
    {
        // Saved progress is cleared before closing and before the tutorial check runs.
        BasePrefData<GameProgressData>.Instance.Clear();
        OnClose();
        WndToutorial.CheckStep();
    }
}
