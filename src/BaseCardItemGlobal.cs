using System;
using Coffee.UIEffects;
using DarkTonic.MasterAudio;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// Card that reads quality, name, icon, race and class from config according to the unit's card
/// type.
/// </summary>
public class BaseCardItemGlobal : BaseCardItem
{
    public Transform gridStar;
    public Image Img_Race, Img_Class;
    public GameObject MonsterRoot, SkillRoot;
    public string Name;

    public override void SetData(FightUnit unit, Action<object> clickCallback, object clickParam, Transform panelTrans, float rootScale = 1)
    {
        base.SetData(unit, clickCallback, clickParam, panelTrans, rootScale);
        RefreshUI();
    }

    public void RefreshUI()
    {
        int _quality = 0;
        Name = "";
        var race = "";
        var skillClass = "";
        // Any card type other than Monster is looked up in the skill config.
        if (Unit.CardType == CardType.Monster)
        {
            var _monsterConfigData = RefMonsterList.Instance.Get(Unit.Id);
            _quality = _monsterConfigData.Quality;
            Name = _monsterConfigData.LocalName;
            race = _monsterConfigData.Race;
            skillClass = _monsterConfigData.Class;
            imgIcon.SetSprite("Card_Atlas", _monsterConfigData.HeadIconName);
        }
        else
        {
            var skillConfigData = RefSkillConfigList.Instance.Get(Unit.Id);
            _quality = skillConfigData.Quality;
            Name = RefLanguageList.Instance.Get(skillConfigData.NameKey);
            imgIcon.SetSprite("SkillAtlas", skillConfigData.Icon);
        }
        if (Unit.CardType == CardType.Monster)
        {
            gridStar.gameObject.SetActive(true);
            // This check comes after gridStar has already been dereferenced, so a missing gridStar
            // still throws on the line above.
            if (gridStar)
            {
                for (int i = 0; i < gridStar.childCount; i++)
                {
                    // Star child i is shown when i < Star, e.g. Star 2 with 5 children shows the
                    // first two.
                    gridStar.GetChild(i).SetVisible(i < Unit.Star);
                }
            }
            Img_Race.SetSprite("Card_Atlas", race);
            Img_Class.SetSprite("Card_Atlas", skillClass);
            MonsterRoot.SetActive(false);
            SkillRoot.SetActive(false);
        }
        else
        {
            gridStar.gameObject.SetActive(false);
            MonsterRoot.SetActive(false);
            SkillRoot.SetActive(false);
        }
        if (imgQuality != null)
            imgQuality.SetSprite("Main_Atlas", "Topic" + _quality);
        CommonFunction.SetTxt(txtName, Name);
        // The level comes from saved card data, not from the FightUnit.
        txtLv.text = "Lv." + BasePrefData<CardData>.Instance.Get(Unit.Id).Lv;
        txtLv.color = CommonFunction.GetQualityColor(_quality);

     }
}
