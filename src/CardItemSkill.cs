using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CardItemSkill : BaseCardItem
{
    protected SkillConfigData skillConfigData;

    public TextMeshProUGUI txtValue_Damage;
    public TextMeshProUGUI txtValue_Range;
    public TextMeshProUGUI txtValue_CoolDown;

    public override void SetData(FightUnit unit, System.Action<object> clickCallback, object clickParam, Transform panelTrans, float rootScale = 1)
    {
        // Loaded before base.SetData so the config is ready for anything the base call triggers;
        // the unit's Id is the skill config ID.
        skillConfigData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(unit.Id);

        base.SetData(unit, clickCallback, clickParam, panelTrans, rootScale);
        imgQuality.SetSprite("Main_Atlas", "Topic" + skillConfigData.Quality);
        if (imgQuality2 != null)
        {
            imgQuality2.color = CommonFunction.GetQualityColorByAlpha(skillConfigData.Quality);
        }
        CommonFunction.SetTxt(txtName, skillConfigData.NameKey);

        if (txtLv != null)
        {
            // Level comes from saved card data, not from the FightUnit, so it shows the player's
            // card level.
            txtLv.text = "Lv." + BasePrefData<CardData>.Instance.Get(Unit.Id).Lv.ToString();
            txtLv.color = CommonFunction.GetQualityColor(skillConfigData.Quality);
        }

        if (txtDesc != null)
        {
            CommonFunction.SetTxt(txtDesc, skillConfigData.NameKey);
        }

        imgIcon.SetSprite("Fight2_Atlas", skillConfigData.Icon);

        // Runs last because it needs skillConfigData and the saved level set up above.
        UpdateDetailInfo();
    }

    public override void Invoke_Detail(object obj)
    {
        base.Invoke_Detail(obj);

        WndUtil.OpenWnd("WndSkillDetail", panelTrans.parent);
        WndSkillDetail.Instance.SetData(skillConfigData, false);
    }


    public override void OnClick(object obj)
    {
        if (imgIcon!=null)
        {
            // Records the icon's world position before the base click handler runs, so later code
            // can start from where the card sits on screen.
            GameModel.Instance.ClickModelPos = imgIcon.transform.position;
        }
        base.OnClick(obj);
    }

    public void UpdateDetailInfo()
    {
        Info cardData = BasePrefData<CardData>.Instance.Get(skillConfigData.ID);
        if (txtValue_Damage != null)
        {
            // Damage grows with card level through GetPropertyValue, using the factor 1 and step
            // 0.1 passed here.
            txtValue_Damage.text = CommonFunction.GetPropertyValue(skillConfigData.Damage, cardData.Lv, 1, 0.1f).ToString();
        }

        if (txtValue_Range != null)
        {
            CommonFunction.SetTxt(txtValue_Range, skillConfigData.SkillRange.ToString());
        }

        if (txtValue_CoolDown != null)
        {
            CommonFunction.SetTxt(txtValue_CoolDown, skillConfigData.CD.ToString());
        }
    }
}
