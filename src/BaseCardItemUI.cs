using System;
using System.Linq;
using Coffee.UIEffects;
using DarkTonic.MasterAudio;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// Card widget driven by a card id instead of a FightUnit. It shows the owned level, fragment
/// progress and upgrade state.
/// </summary>
public class BaseCardItemUI : BaseEasyCardItem
{
    public GameObject LvRoot;
    public GameObject SliderRoot;
    public Image imgArrow;
    public Slider sliderFragment;
    public TextMeshProUGUI txtFragment;
    public UIShiny fxShiny;

    public int dataId;

    protected int curLv;
    protected int curReallyLv;
    protected Info info;
    protected int cost;
    protected int quality;
    public CardType CardType;

    private MonsterData monsterConfigData;
    private SkillConfigData skillConfigData;
    int nameKey;
    public Image Img_Race, Img_Class;
    public GameObject MonsterRoot, SkillRoot;

    object clickParam;
    float scale;

    public virtual void SetData(int id, Action<object> clickCallback, object clickParam, Transform panelTrans, float scale = 1)
    {
        dataId = id;
        this.clickCallback = clickCallback;
        this.clickParam = clickParam;
        this.scale = scale;

        click.SetClickEvent(OnClick, clickParam);
        this.panelTrans = panelTrans;

        Root.transform.localScale = new Vector3(scale, scale, scale);
        // Ids up to 10000 are treated as monsters and anything above as skills. The matching
        // config list must contain the id.
        if (id <= 10000) CardType = CardType.Monster;
        else CardType = CardType.Skill;

        info = BasePrefData<CardData>.Instance.Get(id);
        curReallyLv = info.Lv;

        if (CardType == CardType.Monster)
        {
            var _monsterConfigData = RefMonsterList.Instance.Get(id);
            // The displayed level is never below InitialLevel - 1, e.g. InitialLevel 3 with saved
            // Lv 0 gives curLv 2. curReallyLv keeps the saved value.
            curLv = Mathf.Max(_monsterConfigData.InitialLevel - 1, info.Lv);
            quality = _monsterConfigData.Quality;
            name = _monsterConfigData.Mark;
            nameKey = _monsterConfigData.NameKey;
            monsterConfigData = _monsterConfigData;
            skillConfigData = null;
        }
        else
        {
            var skillConfig = RefSkillConfigList.Instance.Get(id);
            curLv = Mathf.Max(skillConfig.InitialLevel - 1, info.Lv);
            quality = skillConfig.Quality;
            name = skillConfig.Mark;
            nameKey = skillConfig.NameKey;
            skillConfigData = skillConfig;
            monsterConfigData = null;
        }

        // Fragment cost for the next upgrade, looked up at curLv. A cost of 0 is treated as no
        // upgrade available.
        cost = RefUpgradeConfigList.Instance.GetCost(curLv, quality, UpgradeParms.Card);
        UpdateUI();
    }
    /// <summary>
    /// Re-runs the full setup with the arguments from the last call, to refresh after the saved
    /// data changes.
    /// </summary>
    public void SetData()
    {
        SetData(dataId, clickCallback, clickParam, panelTrans, scale);
    }

    public int GetId()
    {
        if (monsterConfigData != null) return monsterConfigData.ID;
        if (skillConfigData != null) return skillConfigData.ID;
        return default;
    }

    /// <summary>
    /// 检查卡片升级条件
    /// </summary>
    /// <returns></returns>
    public bool CheckUpgrade()
    {
        // Guards the division below. When cost is 0 this always returns false.
        if (cost == 0)
        {
            return false;
        }
        if (info.Num / cost >= 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检查金币升级条件
    /// </summary>
    /// <returns></returns>
    public bool CheckGoldCost()
    {
        // Gold cost is looked up at the saved level info.Lv, not at the clamped curLv.
        var _gCost = RefUpgradeConfigList.Instance.GetCost(info.Lv, quality, UpgradeParms.Gold);
        if (BasePrefData<PlayerData>.Instance.Gold >= _gCost)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 检查总升级条件
    /// </summary>
    /// <returns></returns>
    public virtual bool CanUpgrade()
    {
        // Requires an owned card (level above 0) and at least as many fragments as the cost.
        // CheckUpgrade likewise accepts an exactly equal count.
        if (curReallyLv > 0 && cost > 0 && info.Num >= cost && CheckGoldCost())
        {
            return true;
        }
        return false;
    }

    public virtual void UpdateUI()
    {
        txtLv.color = CommonFunction.GetQualityColor(quality);
        if (cost == 0)
        {
            CommonFunction.SetTxt(txtFragment, string.Empty);
            // With no cost the bar shows full and the count text is cleared.
            sliderFragment.value = 1;
        }
        else
        {
            CommonFunction.SetTxt(txtFragment, info.Num + "/" + cost);
            // The float cast avoids integer division, e.g. 30/40 gives 0.75.
            sliderFragment.value = (float)info.Num / cost;
        }
        SetSliderImage(sliderFragment.value >= 1);
        LvRoot.SetActive(curReallyLv > 0);
        SliderRoot.SetActive(curReallyLv > 0);
        // Unowned cards (level 0) are grayed out, their level and slider are hidden, and the roots
        // move down 32 units.
        CommonFunction.SetGray2Enable(gameObject, curReallyLv == 0);
        if (curReallyLv == 0)
        {
            MonsterRoot.transform.localPosition = new Vector3(0, -32);
            SkillRoot.transform.localPosition = new Vector3(0, -32);
        }
        else
        {
            MonsterRoot.transform.localPosition = new Vector3(0, 0);
            SkillRoot.transform.localPosition = new Vector3(0, 0);
        }

        if (imgQuality != null)
        {
            imgQuality.SetSprite("Main_Atlas", "Topic" + quality);
        }
        if (imgQuality2 != null)
        {
            imgQuality2.color = CommonFunction.GetQualityColorByAlpha(quality);
        }

        if (CardType == CardType.Monster)
        {
            Img_Race.SetSprite("Card_Atlas", monsterConfigData.Race);
            Img_Class.SetSprite("Card_Atlas", monsterConfigData.Class);
            imgIcon.SetSprite("Card_Atlas", monsterConfigData.HeadIconName);
            // The monster head icon is forced to 255x318. The skill branch leaves the icon size
            // unchanged.
            imgIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(255, 318);
            MonsterRoot.SetActive(false);
            SkillRoot.SetActive(false);
        }
        else
        {
            imgIcon.SetSprite("Fight2_Atlas", skillConfigData.Icon);
            MonsterRoot.SetActive(false);
            SkillRoot.SetActive(false);
        }
        RefreshLocalText();
    }

    void SetSliderImage(bool canUpgrade)
    {
        sliderFragment.image.SetSprite("Main_Atlas", canUpgrade ? "Progress_FillGreen" : "Progress_FillBlue");
        imgArrow.SetSprite("Main_Atlas", canUpgrade ? "ArrowUp_Green" : "ArrowUp_Blue");
        if (canUpgrade)
            fxShiny?.Play(true);
        else
            fxShiny?.Stop(true);
    }

    public override void RefreshLocalText()
    {
        // Called at the end of UpdateUI, so the level text set through the localized key here
        // replaces any earlier level text.
        CommonFunction.SetTxt(txtLv, 30013, curReallyLv);
        CommonFunction.SetTxt(txtName, nameKey);
    }

    public override void OnClick(object obj)
    {
        base.OnClick(obj);
    }
}
