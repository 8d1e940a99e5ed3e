using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// Tutorial overlay for the main menu. Each guide copies a real button onto this window, adds a
/// glow and a bouncing hand, and forwards the click to the real button so the real handlers still
/// run.
/// </summary>
public class WndToutorial : BaseWndSingleton<WndToutorial, WndToutorialMono>
{
    public enum GuideType
    {
        UpgradeWeapon,
        OpenChest,
        UseNewEqiup,
        LearnTalent
    }

    /// <summary>
    /// HandGuideLevel drives every guide check. Levels 0 to 5 count as first login, 6 ends the
    /// combat guide, 7 is set after the talent guide and 8 after the free chest guide.
    /// </summary>
    public static bool FristLogin
    {
        get { return BasePrefData<PlayerData>.Instance.HandGuideLevel < 6; }
    }

    public static bool CombatGuideOver
    {
        get { return BasePrefData<PlayerData>.Instance.HandGuideLevel == 6; }
    }

    public static bool ChestIsUnLock
    {
        // True only while the level is exactly 7, so the chest guide shows once: opening the free
        // chest moves the level to 8.
        get { return BasePrefData<PlayerData>.Instance.IsUnLockChest && BasePrefData<PlayerData>.Instance.HandGuideLevel == 7; }
    }

    public static bool GetNewEquip
    {
        get { return BasePrefData<PlayerData>.Instance.HandGuideLevel == 8; }
    }

    public const int FristWeaponId = 11003;
    public const int FristArmorId = 31004;
    public const float Smooth_Time = 0.3f;
    /// <summary>
    /// These step numbers do not match the HandGuideLevel values written below (7 after talent, 8
    /// after chest), so the two must not be compared directly.
    /// </summary>
    public const int Step_LearnTalent = 7;
    public const int Step_OpenChest = 8;
    public const int Step_UseEquip = 9;
    public const int Step_EquipUpgrade = 10;

    private DG.Tweening.Tweener tweener;
    private Vector2 diffMove;

    public static void CheckStep()
    {
    }

    public override void OnInit(WndToutorialMono _T2)
    {
        base.OnInit(_T2);
        // The step panel starts hidden; no method here ever shows it again.
        mono.rectStep.gameObject.SetActive(false);
    }

    /// <summary>
    /// 进入主界面第一步引导
    /// </summary>
    public void Open(GuideType type)
    {
        OnOpen();
        if (type == GuideType.UseNewEqiup)
        {
            UseNewEqiup_Step1();
        }
        else if (type == GuideType.OpenChest)
        {
            OpenChest_Step1();
        }
        else if (type == GuideType.LearnTalent)
        {
            LearnTalent_Step1();
        }
    }

    /// <summary>
    /// Returns null when the target is missing, and every Step1 closes the window in that case. The
    /// copy follows the original through KeepPosition, so it stays aligned when the menu scrolls or
    /// animates.
    /// </summary>
    private Transform CreateGuideButton(Transform target)
    {
        if (target == null)
        {
            return null;
        }

        // A copy is clicked instead of the real button so it can sit above the tutorial mask while
        // the real button stays underneath.
        Transform temp = GameObject.Instantiate(target);
        temp.SetParent(mono.transform);
        temp.position = target.position;
        // Reparenting keeps world scale, so local scale is reset to one; otherwise the copy would
        // inherit this window's scale.
        temp.localScale = Vector3.one;
        temp.gameObject.AddComponent<KeepPosition>().Target = target;
        return temp;
    }

    /// <summary>
    /// Places the hand at the target plus an offset and bounces it by move forever (Yoyo). Only one
    /// hand tween exists: the previous one is killed first, or two tweens would fight over
    /// rectPoint.
    /// </summary>
    private void CreateGuideHandAni(Transform target, Vector3 offset, Vector2 move, float duration = 0.5f)
    {
        diffMove = Vector2.zero;
        mono.rectPoint.localPosition = target.localPosition + offset;
        if (tweener != null)
        {
            tweener.Kill(false);
        }

        tweener = DOTween.To(() => diffMove, x =>
        {
            // The base position is recomputed on every tick, so the hand keeps following a moving
            // target. The tween delta x is then added on top. For example, with move (0,10) the
            // hand swings between the base and 10 units above it.
            mono.rectPoint.localPosition = target.localPosition + offset;
            mono.rectPoint.anchoredPosition += x;
            diffMove = x;
        }, move, duration).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// 升级武器
    /// </summary>
    private void UpgradeWeapon_Step1()
    {
        Transform btn = ScrollPanel.instance.GetBtnTransform("equip");
        Transform temp = CreateGuideButton(btn);
        if (temp == null)
        {
            OnClose();
            return;
        }

        (temp as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ScrollPanel.instance.rectBottom.rect.height);

        ClickEventListener.Get(temp.gameObject).RegistOnClick(obj =>
        {
            temp.gameObject.SetActive(false);
            mono.rectPoint.gameObject.SetActive(false);
            ScrollPanel.instance.SendBtnClick("equip");
            Timer.AddTimer(Smooth_Time, "guide", false, true).OnCompleted(UpgradeWeapon_Step2);
        });

        // A 180° turn around X flips the hand vertically, so it points down at the bottom bar from
        // above. Later steps reset it to zero, so it points up from below.
        mono.rectPoint.localEulerAngles = Vector3.right * 180;
        // The hand sits half the bar height plus 40 above the copy's centre. For example, with a
        // 200-high bar it sits 140 units up.
        CreateGuideHandAni(temp.transform, Vector3.up * (ScrollPanel.instance.rectBottom.rect.height * 0.5f + 40), new Vector2(0, 10));
    }

    private void UpgradeWeapon_Step2()
    {
    }

    private void UpgradeWeapon_Step3()
    {
    }

    /// <summary>
    /// 开启宝箱
    /// </summary>
    private void OpenChest_Step1()
    {
        Transform btn = ScrollPanel.instance.GetBtnTransform("shop");
        Transform temp = CreateGuideButton(btn);

        if (temp == null)
        {
            OnClose();
            return;
        }

        GameObject toutorial = Loader.GetUIFx<GameObject>("Shop_1_glow");
        if (toutorial != null)
        {
            GameObject go = GameObject.Instantiate(toutorial);
            go.transform.SetParent(temp);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
        }

        (temp as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ScrollPanel.instance.rectBottom.rect.height);

        ClickEventListener.Get(temp.gameObject).RegistOnClick(obj =>
        {
            temp.gameObject.SetActive(false);
            mono.rectPoint.gameObject.SetActive(false);
            ScrollPanel.instance.SendBtnClick("shop");
            Timer.AddTimer(Smooth_Time, "guide", false, true).OnCompleted(OpenChest_Step2);
        });

        mono.rectPoint.localEulerAngles = Vector3.right * 180;
        CreateGuideHandAni(temp.transform, Vector3.up * (ScrollPanel.instance.rectBottom.rect.height * 0.5f + 40), new Vector2(0, 10));
    }

    private void OpenChest_Step2()
    {
        // This assumes the shop window and its free chest already exist, because OpenChest_Step1
        // opened the shop 0.3 s earlier. There is no null check here.
        WndItemTreasureChestMono chestFree = WndAdShop.Instance.mono.WndItemChest.chestFreeMono;
        Transform temp = CreateGuideButton(chestFree.transform);
        BtnScaleMono scale = temp.GetComponent<BtnScaleMono>();
        // Disables the press-scale effect on the copy so it does not shrink away from the glow and
        // hand.
        if (scale)
        {
            scale.enabled = false;
        }

        GameObject toutorial = Loader.GetUIFx<GameObject>("Shop_Btn_5_Glow");
        if (toutorial != null)
        {
            GameObject go = GameObject.Instantiate(toutorial);
            go.transform.SetParent(temp);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
        }

        ClickEventListener.Get(temp.gameObject).RegistOnClick(obj =>
        {
            temp.gameObject.SetActive(false);
            if (tweener != null) tweener.Kill(false);
            OnClose();
            WndChestReward.Instance.OpenChest(1, 0, 1, true);
            // The level is saved only after the chest actually opens. Closing the game earlier
            // leaves it at 7, so the chest guide runs again.
            BasePrefData<PlayerData>.Instance.HandGuideLevel = 8;
        });

        mono.rectPoint.gameObject.SetActive(true);
        mono.rectPoint.localEulerAngles = Vector3.zero;
        CreateGuideHandAni(temp.transform, Vector3.down * 360, new Vector2(0, 10));
    }

    /// <summary>
    /// 使用新装备
    /// </summary>
    private void UseNewEqiup_Step1()
    {
        Transform btn = ScrollPanel.instance.GetBtnTransform("equip");
        Transform temp = CreateGuideButton(btn);
        if (temp == null)
        {
            OnClose();
            return;
        }

        GameObject toutorial = Loader.GetUIFx<GameObject>("Equip_1_glow");
        if (toutorial != null)
        {
            GameObject go = GameObject.Instantiate(toutorial);
            go.transform.SetParent(temp);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
        }

        (temp as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ScrollPanel.instance.rectBottom.rect.height);

        ClickEventListener.Get(temp.gameObject).RegistOnClick(obj =>
        {
            temp.gameObject.SetActive(false);
            mono.rectPoint.gameObject.SetActive(false);
            ScrollPanel.instance.SendBtnClick("equip");
            Timer.AddTimer(Smooth_Time, "guide", false, true).OnCompleted(UseNewEqiup_Step2);
        });

        mono.rectPoint.localEulerAngles = Vector3.right * 180;
        CreateGuideHandAni(temp.transform, Vector3.up * (ScrollPanel.instance.rectBottom.rect.height * 0.5f + 40), new Vector2(0, 10));
    }

    private void UseNewEqiup_Step2()
    {
    }

    private void UseNewEqiup_Step3()
    {
    }

    /// <summary>
    /// 学习天赋
    /// </summary>
    private void LearnTalent_Step1()
    {
        Transform btn = ScrollPanel.instance.GetBtnTransform("Talent");
        Transform temp = CreateGuideButton(btn);
        if (temp == null)
        {
            OnClose();
            return;
        }

        GameObject toutorial = Loader.GetUIFx<GameObject>("Talent_1_glow");
        if (toutorial != null)
        {
            GameObject go = GameObject.Instantiate(toutorial);
            go.transform.SetParent(temp);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
        }

        (temp as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ScrollPanel.instance.rectBottom.rect.height);

        ClickEventListener.Get(temp.gameObject).RegistOnClick(obj =>
        {
            temp.gameObject.SetActive(false);
            mono.rectPoint.gameObject.SetActive(false);
            ScrollPanel.instance.SendBtnClick("Talent");
            Timer.AddTimer(Smooth_Time, "guide", false, true).OnCompleted(LearnTalent_Step2);
        });

        mono.rectPoint.localEulerAngles = Vector3.right * 180;
        CreateGuideHandAni(temp.transform, Vector3.up * (ScrollPanel.instance.rectBottom.rect.height * 0.5f + 40), new Vector2(0, 10));
    }

    private void LearnTalent_Step2()
    {
        GameObject btn = WndTalent.Instance.mono.btnUpgrade;
        Transform temp = CreateGuideButton(btn.transform);
        BtnScaleMono scale = temp.GetComponent<BtnScaleMono>();
        if (scale)
        {
            scale.enabled = false;
        }

        ClickEventListener.Get(temp.gameObject).RegistOnClick(obj =>
        {
            temp.gameObject.SetActive(false);
            if (tweener != null) tweener.Kill(false);
            OnClose();
            WndTalent.Instance.UpgradeOnClick(false);
            // Setting the level to 7 is what makes ChestIsUnLock true (together with
            // IsUnLockChest) for the chest guide.
            BasePrefData<PlayerData>.Instance.HandGuideLevel = 7;
        });

        mono.rectPoint.gameObject.SetActive(true);
        mono.rectPoint.localEulerAngles = Vector3.zero;
        CreateGuideHandAni(temp.transform, Vector3.down * 140, new Vector2(0, 10));
    }

    private void LearnTalent_Step3()
    {
        GameObject btn = WndTalentResult.Instance.mono.btnClose;
        Transform temp = CreateGuideButton(btn.transform);
        BtnScaleMono scale = temp.GetComponent<BtnScaleMono>();
        if (scale)
        {
            scale.enabled = false;
        }

        ClickEventListener.Get(temp.gameObject).RegistOnClick(obj =>
        {
            temp.gameObject.SetActive(false);
            if (tweener != null) tweener.Kill(false);
            OnClose();
            WndTalentResult.Instance.Close();
        });

        mono.rectPoint.gameObject.SetActive(true);
        mono.rectPoint.localEulerAngles = Vector3.zero;
        CreateGuideHandAni(temp.transform, Vector3.down * 360, new Vector2(0, 10));
    }
}

/// <summary>
/// Copies the target's world position every frame, and stops moving once the target is destroyed.
/// </summary>
public class KeepPosition : MonoBehaviour
{
    public Transform Target;

    void Update()
    {
        if (Target)
        {
            transform.position = Target.position;
        }
    }
}
