/// <summary>
/// Opens a window by prefab name and creates its mono on first use. Names that are not listed do
/// nothing.
/// </summary>
public class WndUtil
{
    public static void OpenWnd(string wndName, UnityEngine.Transform parent)
    {
        BaseMono mono = null;
        if (wndName == "WndCemetery")
        {
            // A missing mono means the window was never built or its object was destroyed. The
            // singleton is cleared so a fresh instance is set up with a newly loaded prefab.
            if (BaseWndSingleton<WndCemetery, WndCemeteryMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndCemetery, WndCemeteryMono>.Instance = null;
                BaseWndSingleton<WndCemetery, WndCemeteryMono>.Instance.OnInit(CreateMono(wndName, parent) as WndCemeteryMono);
            }
            mono = BaseWndSingleton<WndCemetery, WndCemeteryMono>.Instance.mono;
            BaseWndSingleton<WndCemetery, WndCemeteryMono>.Instance.OnOpen();
        }
        else if (wndName == "WndFire")
        {
            if (BaseWndSingleton<WndFire, WndFireMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndFire, WndFireMono>.Instance = null;
                BaseWndSingleton<WndFire, WndFireMono>.Instance.OnInit(CreateMono(wndName, parent) as WndFireMono);
            }
            mono = BaseWndSingleton<WndFire, WndFireMono>.Instance.mono;
            BaseWndSingleton<WndFire, WndFireMono>.Instance.OnOpen();
        }
        else if (wndName == "WndSkill")
        {
            if (BaseWndSingleton<WndSkill, WndSkillMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndSkill, WndSkillMono>.Instance = null;
                BaseWndSingleton<WndSkill, WndSkillMono>.Instance.OnInit(CreateMono(wndName, parent) as WndSkillMono);
            }
            mono = BaseWndSingleton<WndSkill, WndSkillMono>.Instance.mono;
            BaseWndSingleton<WndSkill, WndSkillMono>.Instance.OnOpen();
        }
        else if (wndName == "WndSkillDetail")
        {
            if (BaseWndSingleton<WndSkillDetail, WndSkillDetailMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndSkillDetail, WndSkillDetailMono>.Instance = null;
                BaseWndSingleton<WndSkillDetail, WndSkillDetailMono>.Instance.OnInit(CreateMono(wndName, parent) as WndSkillDetailMono);
            }
            mono = BaseWndSingleton<WndSkillDetail, WndSkillDetailMono>.Instance.mono;
            BaseWndSingleton<WndSkillDetail, WndSkillDetailMono>.Instance.OnOpen();
        }
        else if (wndName == "WndCardDetail")
        {
            if (BaseWndSingleton<WndCardDetail, WndCardDetailMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndCardDetail, WndCardDetailMono>.Instance = null;
                BaseWndSingleton<WndCardDetail, WndCardDetailMono>.Instance.OnInit(CreateMono(wndName, parent) as WndCardDetailMono);
            }
            mono = BaseWndSingleton<WndCardDetail, WndCardDetailMono>.Instance.mono;
            BaseWndSingleton<WndCardDetail, WndCardDetailMono>.Instance.OnOpen();
        }
        else if (wndName == "WndGameEvent")
        {
            if (BaseWndSingleton<WndGameEvent, WndGameEventMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndGameEvent, WndGameEventMono>.Instance = null;
                BaseWndSingleton<WndGameEvent, WndGameEventMono>.Instance.OnInit(CreateMono(wndName, parent) as WndGameEventMono);
            }
            mono = BaseWndSingleton<WndGameEvent, WndGameEventMono>.Instance.mono;
            BaseWndSingleton<WndGameEvent, WndGameEventMono>.Instance.OnOpen();
        }
        else if (wndName == "WndStage")
        {
            if (BaseWndSingleton<WndStage, WndStageMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndStage, WndStageMono>.Instance = null;
                BaseWndSingleton<WndStage, WndStageMono>.Instance.OnInit(CreateMono(wndName, parent) as WndStageMono);
            }
            mono = BaseWndSingleton<WndStage, WndStageMono>.Instance.mono;
            BaseWndSingleton<WndStage, WndStageMono>.Instance.OnOpen();
        }
        else if (wndName == "WndFightTest")
        {
            if (BaseWndSingleton<WndFightTest, WndFightTestMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndFightTest, WndFightTestMono>.Instance = null;
                BaseWndSingleton<WndFightTest, WndFightTestMono>.Instance.OnInit(CreateMono(wndName, parent) as WndFightTestMono);
            }
            mono = BaseWndSingleton<WndFightTest, WndFightTestMono>.Instance.mono;
            BaseWndSingleton<WndFightTest, WndFightTestMono>.Instance.OnOpen();
        }
        else if (wndName == "WndDailyBonus")
        {
            if (BaseWndSingleton<WndDailyBonus, WndDailyBonusMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndDailyBonus, WndDailyBonusMono>.Instance = null;
                BaseWndSingleton<WndDailyBonus, WndDailyBonusMono>.Instance.OnInit(CreateMono(wndName, parent) as WndDailyBonusMono);
            }
            mono = BaseWndSingleton<WndDailyBonus, WndDailyBonusMono>.Instance.mono;
            BaseWndSingleton<WndDailyBonus, WndDailyBonusMono>.Instance.OnOpen();
        }
        else if (wndName == "WndSelectLevel")
        {
            if (BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance = null;
                BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance.OnInit(CreateMono(wndName, parent) as WndSelectLevelMono);
            }
            mono = BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance.mono;
            BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance.OnOpen();
        }
        else if (wndName == "WndAddEnergy")
        {
            if (BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance = null;
                BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.OnInit(CreateMono(wndName, parent) as WndAddEnergyMono);
            }
            mono = BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.mono;
            BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.OnOpen();
        }
        else if (wndName == "WndPopMonster")
        {
            if (BaseWndSingleton<WndPopMonster, WndPopMonsterMono>.Instance.mono == null)
            {
                BaseWndSingleton<WndPopMonster, WndPopMonsterMono>.Instance = null;
                BaseWndSingleton<WndPopMonster, WndPopMonsterMono>.Instance.OnInit(CreateMono(wndName, parent) as WndPopMonsterMono);
            }
            mono = BaseWndSingleton<WndPopMonster, WndPopMonsterMono>.Instance.mono;
            BaseWndSingleton<WndPopMonster, WndPopMonsterMono>.Instance.OnOpen();
        }

        // Runs even when the mono already existed, so it moves a reused window under the new
        // parent and resets its local position and scale.
        if (mono != null)
        {
            mono.transform.SetParent(parent);
            mono.transform.localPosition = UnityEngine.Vector3.zero;
            mono.transform.localScale = UnityEngine.Vector3.one;
        }
    }

    /// <summary>
    /// The prefab is loaded through the UI effects loader under the window's name and must carry a
    /// BaseMono component, or the caller gets null.
    /// </summary>
    private static BaseMono CreateMono(string wndName, UnityEngine.Transform parent)
    {
        UnityEngine.GameObject go = UnityEngine.GameObject.Instantiate(Loader.GetUIFx<UnityEngine.GameObject>(wndName), parent);
        go.transform.localScale = UnityEngine.Vector3.one;
        go.transform.localPosition = UnityEngine.Vector3.zero;
        return go.GetComponent<BaseMono>();
    }
}
