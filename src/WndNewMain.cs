using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu: currency, energy countdown, experience bar, map counters and season pass red dot.
/// </summary>
public class WndNewMain : BaseWndSingleton<WndNewMain, WndNewMainMono>
{
    /// <summary>
    /// Both red-dot flags are combined with OR, so the dot shows while either is set.
    /// </summary>
    private bool SPRedDot_Reward = false;//赛季有可以领取的奖励
    private bool SPRedDot_Task = false;//赛季有完成的任务
    public override void OnInit(WndNewMainMono _wnd)
    {
        base.OnInit(_wnd);

        // The battle button is optional in the layout, so it is bound only when assigned.
        if (mono.btnBattle != null)
            CommonFunction.SetButtonClick(mono.btnBattle, OnClickBattle);

        CommonFunction.SetButtonClick(mono.btnSetting, OnClickSetting);


        for (int i = 0; i < mono.goGold.Count; i++)
        {
            CommonFunction.SetButtonClick(mono.goGold[i], Invoke_GoGold);
        }

        mono.btnDailyBonus.SetClickEvent(() =>
        {
            WndUtil.OpenWnd(nameof(WndDailyBonus), MgrMainUI.Ins.TopPanel);
        });

        mono.btnEquip.SetClickEvent(() => {
            mono.BottomExtPanel.OnOpen();
        });
        mono.btnArmy.SetClickEvent(() => {
            mono.AllAliveCardPanel.OnOpen();
        });
        mono.btnLevel.SetClickEvent(() => {
            WndUtil.OpenWnd(nameof(WndSelectLevel), MgrMainUI.Ins.TopPanel);
        });

        CommonFunction.SetButtonClick(mono.btnSeasonPass, (object obj) => {

            if (!BasePrefData<SeasonPass>.Instance.isOpen)
            {
                BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2173, BasePrefData<SeasonPass>.Instance.UnlockLevel));
            }
            else
            {
                BaseWndSingleton<WndSeasonPass, WndSeasonPassMono>.Instance.OnOpen();
            }
        });

        // Flags reset at init; they are set later only by Messenger broadcasts.
        SPRedDot_Reward = SPRedDot_Task = false;
        mono.goSeasonPassRedPoint.SetVisible(false);

        for (int i = 0; i < mono.goEnergy.Count; i++)
        {
            CommonFunction.SetButtonClick(mono.goEnergy[i], Invoke_GoEnergy);
        }


        UpdateMapBtnValue();

    }

    protected override void AddListener()
    {
        Messenger.AddListener("RefreshCurrency", SetCurrencyCT);
        Messenger.AddListener("UPDATE_EXP_UI", OnUpdateExpUI);
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
        Messenger<string>.AddListener("RefreshRedDot_SEASONPASS", RefreshSPRedDot);
        Messenger<int>.AddListener("RefreshSeasonTask", RefreshSPRedDot_Task);
        Messenger.AddListener("ON_END_GUIDE", OnEndGuide);
        Messenger.AddListener("OPEN_WND_SELECT_LEVEL", OnOpenWndSelectLevel);
        Messenger.AddListener("CLOSE_WND_SELECT_LEVEL", OnCloseWndSelectLevel);
        Messenger<string>.AddListener("REFRESH_MAP_UI_BTN", OnRefreshMapUIBtn);
    }

    /// <summary>
    /// Must mirror AddListener exactly, or handlers remain registered on a dead window.
    /// </summary>
    protected override void RemoveListener()
    {
        Messenger.RemoveListener("UPDATE_EXP_UI", OnUpdateExpUI);
        Messenger.RemoveListener("RefreshCurrency", SetCurrencyCT);
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
        Messenger<string>.RemoveListener("RefreshRedDot_SEASONPASS", RefreshSPRedDot);
        Messenger<int>.RemoveListener("RefreshSeasonTask", RefreshSPRedDot_Task);
        Messenger.RemoveListener("ON_END_GUIDE", OnEndGuide);
        Messenger.RemoveListener("OPEN_WND_SELECT_LEVEL", OnOpenWndSelectLevel);
        Messenger.RemoveListener("CLOSE_WND_SELECT_LEVEL", OnCloseWndSelectLevel);
        Messenger<string>.RemoveListener("REFRESH_MAP_UI_BTN", OnRefreshMapUIBtn);
    }

    private void RefreshSPRedDot(string count)
    {
        SPRedDot_Reward = string.IsNullOrEmpty(count) ? false : true;
        mono.goSeasonPassRedPoint.SetVisible(SPRedDot_Reward || SPRedDot_Task);
    }

    private void RefreshSPRedDot_Task(int count)
    {
        SPRedDot_Task = count > 0 ? true : false;
        mono.goSeasonPassRedPoint.SetVisible(SPRedDot_Reward || SPRedDot_Task);
    }

    private void RefreshLocalText()
    {
        SetLevelInfo();
    }

    public override void OnOpen()
    {
        base.OnOpen();

        SetPlayerInfo();
        SetLevelInfo();

        // A claimable daily bonus takes priority; the large guide is triggered only when there is
        // none.
        if (WndDailyBonus.CanRecv)
        {
            WndUtil.OpenWnd(nameof(WndDailyBonus), MgrMainUI.Ins.TopPanel);
        }
        else
        {
            GuideManager.Instance.TriggerLargeGuide(GuideManager.Instance.GetNextLargeId());
        }
        GameEventManager.Instance.Refresh();

        UpdateMapBtnValue();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void SetCurrencyCT()
    {
        int diamond = BasePrefData<PlayerData>.Instance.Diamond;
        CommonFunction.SetTxt(mono.txtDiamond, GetGoodsValue(diamond));
        long gold = BasePrefData<PlayerData>.Instance.Gold;
        CommonFunction.SetTxt(mono.txtGold, GetGoodsValue(gold));

        UpdateEnergyPanel();
    }

    private void UpdateEnergyPanel()
    {
        var energy = BasePrefData<PlayerData>.Instance.Energy;
        CommonFunction.SetTxt(mono.txtEnergy, energy.ToString());
        // Appends "/max" after SetTxt; setting the text again afterwards would drop it.
        mono.txtEnergy.text += "/" + GameControl.Instance.EnergyCtrl.MaxEnergy;
        mono.txtEnergyTime.gameObject.SetActive(GameControl.Instance.EnergyCtrl.DaoJiShi);
    }

    public void Update()
    {
        EnergyTimeLogic();
    }

    public void EnergyTimeLogic()
    {
        if (GameControl.Instance.EnergyCtrl.DaoJiShi == false)
        {
            return;
        }
        // Splits seconds, e.g. 3725 gives 01:02:05; under an hour the hour part is left out, so
        // 125 gives 02:05.
        int hour = (int)GameControl.Instance.EnergyCtrl.DaoJiShiTiming / 3600;
        int minute = (int)(GameControl.Instance.EnergyCtrl.DaoJiShiTiming % 3600) / 60;
        int second = (int)GameControl.Instance.EnergyCtrl.DaoJiShiTiming % 60;

        CommonFunction.SetTxt(mono.txtEnergyTime, (hour > 0 ? hour.ToString("D2") + ":" : string.Empty) + minute.ToString("D2") + ":" + second.ToString("D2"));
    }

    public string GetGoodsValue(long num)
    {
        // Chinese abbreviates from 10000 in units of 10000 (12345 gives 1.23); other languages use
        // units of 1000 (12345 gives 12.35). Both use the same suffix text 700119.
        if (GameSettings.SystemLanguage == "Chinese" || GameSettings.SystemLanguage == "Chinese2")
        {
            if (num >= 1000 * 10)
            {
                return Math.Round(num / 10000f, 2) + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(700119);
            }
        }
        else
        {
            if (num >= 1000 * 1)
            {
                return Math.Round(num / 1000f, 2) + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(700119);

            }
        }
        return num.ToString();
    }

    private void OnUpdateExpUI()
    {
        int lvl = BasePrefData<PlayerData>.Instance.Level;
        int exp = BasePrefData<PlayerData>.Instance.Exp;
        LevelUpData levelData = BaseRefDataSingleton<RefLevelUpList, LevelUpData>.Instance.Get(lvl);
        // The last level has no row: no requirement, so the bar shows full.
        int nextExp = levelData == null ? 0 : levelData.LvlUpExp;

        CommonFunction.SetTxt(mono.txtLv, lvl.ToString());
        // A zero requirement hides the text and fills the bar, which avoids dividing by zero.
        CommonFunction.SetTxt(mono.txtExp, nextExp == 0 ? "" : exp + "/" + nextExp);
        if (mono.imgExp)
        {
            mono.imgExp.fillAmount = (nextExp == 0 ? 1f : ((float)exp / (float)nextExp));
        }
    }

    private void OnClickBattle(object obj)
    {
        AudioManager.Instance.PlaySound(AudioManager.Sound_Click);
        SingletonManager.Ins.EnterGame();
    }
    private void OnClickSetting(object obj)
    {
        AudioManager.Instance.PlaySound(AudioManager.Sound_Click);
        BaseWndSingleton<WndNewSetting, WndNewSettingMono>.Instance.OnOpen();
    }

    /// <summary>升级计算</summary>
    public void SetPlayerLevelUp()
    {
        int lvl = BasePrefData<PlayerData>.Instance.Level;
        int exp = BasePrefData<PlayerData>.Instance.Exp;

        CommonFunction.SetTxt(mono.txtLv, lvl.ToString());

        LevelUpData levelUp = BaseRefDataSingleton<RefLevelUpList, LevelUpData>.Instance.Get(lvl);
        if (levelUp != null)
        {
            // A zero requirement fills the bar, which avoids dividing by zero.
            float v = (levelUp.LvlUpExp == 0 ? 1f : ((float)exp / levelUp.LvlUpExp));
            if (mono.imgExp)
            {
                mono.imgExp.fillAmount = v;
            }
        }
    }

    private void SetLevelInfo()
    {
        if (mono.txtBattleName_Language != null)
        {
            CommonFunction.SetTxt(mono.txtBattleName_Language, 1023);
        }
    }

    private void SetPlayerInfo()
    {
        OnUpdateExpUI();
        SetCurrencyCT();
    }

    /// <summary>setting UIFX position</summary>
    public void SetUIFXPos(Vector3 v3, bool local = false)
    {
        if (mono == null || mono.objParentFly == null)
            return;

        if (local)
        {
            mono.objParentFly.transform.localPosition = v3;
        }
        else
        {
            mono.objParentFly.transform.position = v3;
        }
    }

    public void SetDailyBonusState()
    {
        mono.goDailyBonusRedPoint.SetVisible(WndDailyBonus.CanRecv);
    }

    private void OnPlayerLvUpgrade(string str)
    {
        Debug.LogWarning("OnPlayerLvUpgrade : " + str);
    }

    private void OnPlayerExpAdd(string str)
    {
        Debug.LogWarning("OnPlayerExpAdd : " + str);
    }

    private void OnEndGuide()
    {
    }

    private void Invoke_GoGold(object obj)
    {
        // Switches to the first scroll tab and then centres the gold panel over 0.3 seconds.
        MgrMainUI.Ins.scrollPanel.lstBtn[0].OnClick();
        CommonFunction.CenterOnItem(MgrMainUI.Ins.wndAdShopMono.GoldPanel, MgrMainUI.Ins.wndAdShopMono.ScrollRect, MgrMainUI.Ins.ViewPort, MgrMainUI.Ins.wndAdShopMono.Content, 0.5f, () =>
        {
        }, Ease.InOutCubic, 0.3f);
    }

    private void OnOpenWndSelectLevel()
    {

    }

    private void OnCloseWndSelectLevel()
    {

    }

    private void Invoke_GoEnergy(object obj)
    {
        WndUtil.OpenWnd(nameof(WndAddEnergy), MgrMainUI.Ins.TopPanel);
    }


    public void UpdateMapBtnValue()
    {
        mono.TxtEquipCount.text = $"{GameEventManager.Instance.Items.Count}";
        // The army count includes both deployed units and the bag, skill cards included.
        mono.TxtArmyCount.text = $"{BasePrefData<FightData>.Instance.Units.Count + BasePrefData<FightData>.Instance.UnitBag.Count}";
        mono.TxtCurChapter.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2025), BasePrefData<MapRoleData>.Instance.RoleChapter);
    }

    private void OnRefreshMapUIBtn(string key)
    {
        switch (key)
        {
            case "ADD_EQUIP":
                break;

            case "ADD_ARMY":
                UpdateMapBtnValue();
                break;

            // FIRE, the key WndFire broadcasts, updates nothing here.
            case "FIRE":
                break;
            default:
                break;
        }
    }
}
