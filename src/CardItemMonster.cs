using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Monster card showing stars, combine hint, race/class and up to four stat rows.
/// </summary>
public class CardItemMonster : BaseCardItem
{
    public MonsterData Data { get; private set; }
    public Transform goModelRoot;
    public GameObject model;
    public Image ImgMonsterQuality;
    public Transform gridStar;
    public GameObject goUpgrade;
    public Image Img_Race, Img_Class;
    public TextMeshProUGUI txtValue_Hp;
    public TextMeshProUGUI txtValue_Damage;
    public TextMeshProUGUI txtValue_Skill;
    public TextMeshProUGUI txtValue_AtkSpd;
    public TextMeshProUGUI txtValue_MoveSpd;
    public TextMeshProUGUI txtValue_AtkRange;
    public TextMeshProUGUI txtValue_UnitNum;

    int tempInt = 0;

    public override void SetData(FightUnit unit, Action<object> clickCallback, object clickParam, Transform panelTrans, float rootScale = 1)
    {
        // Data must be loaded before base.SetData, because base calls SetModel, which reads
        // Data.HeadIconName.
        Data = RefMonsterList.Instance.Get(unit.Id);
        base.SetData(unit, clickCallback, clickParam, panelTrans, rootScale);
        if (ImgMonsterQuality != null)
        {
            ImgMonsterQuality.SetColor(BaseEasyCardItem.GetQualityColor(Data.Quality));
        }
        if (gridStar)
        {
            for (int i = 0; i < gridStar.childCount; i++)
            {
                gridStar.GetChild(i).SetVisible(i < unit.Star);
            }
        }
        // The upgrade marker shows if the unit can be combined in either the fielded units or the
        // bag.
        goUpgrade.SetVisible(BasePrefData<FightData>.Instance.Units.CanCombine(unit) || BasePrefData<FightData>.Instance.UnitBag.CanCombine(unit));
        if (imgQuality != null)
            imgQuality.SetSprite("Main_Atlas", "Topic" + Data.Quality);
        if (imgQuality2 != null)
        {
            imgQuality2.color = CommonFunction.GetQualityColorByAlpha(Data.Quality);
        }
        CommonFunction.SetTxt(txtName, Data.LocalName);
        Img_Race.SetSprite("Card_Atlas", Data.Race);
        Img_Class.SetSprite("Card_Atlas", Data.Class);
        txtLv.text = "Lv." + Unit.Level;
        txtLv.color = CommonFunction.GetQualityColor(Data.Quality);
        if (txtDesc != null)
            txtDesc.text = Data.SpeedDes;
        UpdateDetailInfo();
    }

    public override void SetModel()
    {
        base.SetModel();
        imgIcon.SetSprite("Card_Atlas", Data.HeadIconName);
    }

    public void RecycleGo()
    {
        if (model != null)
        {
            GamePool.Ins.RecycleGO(model.name, model.transform);
            model = null;
        }
    }
    public override void OnClose()
    {
        base.OnClose();
        RecycleGo();
    }
    public override void OnClick(object obj)
    {
        if (imgIcon != null)
        {
            GameModel.Instance.ClickModelPos = imgIcon.transform.position;
        }
        base.OnClick(obj);
    }

    public override void Invoke_Detail(object obj)
    {
        base.Invoke_Detail(obj);
        WndUtil.OpenWnd("WndCardDetail", panelTrans.parent);
        WndCardDetail.Instance.SetData(Data);
    }

    public void UpdateDetailInfo()
    {
        if (this.txtValue_Hp == null) return;
        // tempInt counts the stat rows filled so far. Only the first four rows are shown.
        tempInt = 0;

        var info = BasePrefData<CardData>.Instance.Get(Data.ID);

        var arr3 = ValueParseTool.ToInts(Data.Skills, ';');

        txtValue_Hp.text = CommonFunction.GetPropertyValue(Data.Hp, info.Lv).ToString();
        tempInt++;

        txtValue_Damage.transform.parent.SetVisible(false);
        txtValue_Skill.transform.parent.SetVisible(false);
        foreach (var item in arr3)
        {
            var skillConfig = RefSkillConfigList.Instance.Get(item);
            if (skillConfig.Damage != 0)
            {
                // Skill ids strictly between 1000 and 2000 fill the damage row. Other damaging
                // skills fill the skill row, and a later skill overwrites an earlier one in the
                // same row.
                if (skillConfig.ID < 2000 && skillConfig.ID > 1000)
                {
                    txtValue_Damage.text = CommonFunction.GetPropertyValue(skillConfig.Damage, info.Lv).ToString();
                    if (!txtValue_Damage.transform.parent.gameObject.activeSelf) tempInt++;
                    txtValue_Damage.transform.parent.SetVisible(true);
                }
                else
                {
                    txtValue_Skill.text = CommonFunction.GetPropertyValue(skillConfig.Damage, info.Lv).ToString();
                    if (!txtValue_Skill.transform.parent.gameObject.activeSelf) tempInt++;
                    txtValue_Skill.transform.parent.SetVisible(true);
                }
            }
        }

        // With HP plus both damage rows already at 3, only attack speed still fits. After it, the
        // remaining rows are hidden.
        this.txtValue_AtkSpd.transform.parent.gameObject.SetActive(tempInt < 4);
        CommonFunction.SetTxt(txtValue_AtkSpd, Data.AtkSpd.ToString());
        tempInt++;

        this.txtValue_MoveSpd.transform.parent.gameObject.SetActive(tempInt < 4);
        CommonFunction.SetTxt(txtValue_MoveSpd, Data.NavSpeed.ToString());
        tempInt++;

        this.txtValue_AtkRange.transform.parent.gameObject.SetActive(tempInt < 4);
        CommonFunction.SetTxt(txtValue_AtkRange, Data.Range.ToString());
        tempInt++;

        this.txtValue_UnitNum.transform.parent.gameObject.SetActive(tempInt < 4);
        CommonFunction.SetTxt(txtValue_UnitNum, Data.GroupNum.ToString());
        tempInt++;
    }
}
