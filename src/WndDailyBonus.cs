using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndDailyBonus : BaseWndSingleton<WndDailyBonus, WndDailyBonusMono>
{

    /// <summary>
    /// Nothing in the code shown here sets this flag, so it stays false and the limit after seven
    /// days is never applied.
    /// </summary>
    static bool OnlyOnce;
    WndItemDailyBonus[] wndItems = null;

    public bool RoleIsPause = false;
    public static bool CanRecv
    {
        get
        {
            if (!GuideManager.Instance.PassedLargeGuide(304)) return false;

            // After seven claims, once the flag is set, no more daily bonuses can be claimed.
            if (OnlyOnce && PlayerData.Instance.LoginNum > 6) return false;

            // A bonus can be claimed only when at least one calendar day has passed since
            // LoginDate.
            return CommonFunction.GetDays(CommonFunction.GetLongTime(DateTime.Now), PlayerData.Instance.LoginDate) > 0;
        }
    }
    public override void OnInit(WndDailyBonusMono _wnd)
    {
        base.OnInit(_wnd);
        wndItems = null;
        CommonFunction.SetButtonClick(mono.btnRecv, RecvOnClick);
        CommonFunction.SetButtonClick(mono.btnClose, e => OnClose());
    }

    public override void OnClose()
    {
        base.OnClose();

        GameControl.Instance.BanMapOperating = false;
        if (MapManager.Instance != null && MapManager.Instance.MapRoleCtrl != null && MapManager.Instance.MapRoleCtrl.Role != null)
            MapManager.Instance.MapRoleCtrl.Role.UpdateGoToState(RoleIsPause);
        GuideManager.Instance.TriggerLargeGuide(GuideManager.Instance.GetNextLargeId());
    }

    private void RecvOnClick(object obj)
    {
        // LoginNum counts from 0, so (LoginNum % 7 + 1) is the day shown to the player; the index
        // wraps every 7 days.
        int i = PlayerData.Instance.LoginNum % 7;
        CommonFunction.AddNewReward(wndItems[i].Data, 1f, null, "七日签到");

        TapDBManager.Instance.OnEvent("七日签到", new Dictionary<string, object>()
            {
                {"签到天数(登录第" + PlayerData.Instance.LoginNumGlobal + "天)", "第" + (PlayerData.Instance.LoginNum % 7 + 1) + "天" },
            });

        // After day 7 (index 6) the day index (LoginNum % 7) goes back to 0 and the calendar starts over.
        PlayerData.Instance.LoginNum = PlayerData.Instance.LoginNum + 1;
        PlayerData.Instance.LoginDate = CommonFunction.GetIntTime(DateTime.Now);
        WndNewMain.Instance.SetDailyBonusState();

        PlayerData.Instance.Save(false);

        RefreshData();
    }
    public override void OnOpen()
    {
        base.OnOpen();

        //==========暂停主角============
        if (MapManager.Instance.MapRoleCtrl != null && MapManager.Instance.MapRoleCtrl.Role != null)
        {
            // The role's pause state is saved so OnClose can put it back instead of always
            // resuming.
            RoleIsPause = MapManager.Instance.MapRoleCtrl.Role.IsPause;
            MapManager.Instance.MapRoleCtrl.Role.PauseGoTo();
        }
        CommonFunction.SetTxt(mono.txtTitle, 1017);
        CommonFunction.SetTxt(mono.txtClose, 2023);
        CommonFunction.SetTxt(mono.txtRecv, 1014);

        if (wndItems == null)
            wndItems = mono.goGrid.GetComponentsInChildren<WndItemDailyBonus>();
        for (int i = 0; i < wndItems.Length; i++)
            wndItems[i].SetData(i, !OnlyOnce);
        RefreshData();
    }

    private void RefreshData()
    {
        bool act = CanRecv;
        mono.btnRecv.SetVisible(act);
        mono.btnClose.SetVisible(!act);
        int loginNum = PlayerData.Instance.LoginNum % 7;
        for (int i = 0; i < wndItems.Length; i++)
        {
            // Once the bonus is claimed and the counter has wrapped to 0 after passing 6, all
            // seven days show as claimed.
            if (!act && loginNum == 0 && PlayerData.Instance.LoginNum > 6)
            {
                wndItems[i].goRecv.SetActive(false);
                wndItems[i].goRecved.SetActive(true);
            }
            else
            {
                wndItems[i].goRecv.SetActive(i == loginNum && act);
                wndItems[i].goRecved.SetActive(i < loginNum);
            }
        }
    }
}

public class WndDailyBonusMono : BaseMono
{
    public TextMeshProUGUI txtTitle;
    public GameObject btnClose;
    public TextMeshProUGUI txtClose;
    public GameObject goGrid;
    public GameObject btnRecv;
    public TextMeshProUGUI txtRecv;
    void Update()
    {
        // Map input stays blocked while this window exists; OnClose and OnDestroy release it.
        GameControl.Instance.BanMapOperating = true;
    }
    public void OnDestroy()
    {
        GameControl.Instance.BanMapOperating = false;
    }
}
