using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 枯萎藤条
/// </summary>
public class Skill_Passive_103 : PassSkillEntityBase
{
    public new const int ID =103;
    public Skill_Passive_103(int id)
    : base(id)
    {
    }

    /// <summary>
    /// Shows a cast effect, ends the attack after 1.5 seconds and sets up a summon when the unit
    /// dies.
    /// </summary>
    public override void InitSkill(Unit unit,Unit tarunit,int lv)
    {
        List<SkillGroupBase> curSkillGrp = new List<SkillGroupBase>();

        // ExtensionData must be a '|' separated list whose first entry parses as an int, or
        // int.Parse throws.
        string[] extensionDatas = unit.MonsterData.ExtensionData.Split('|');

        SkillGroupBase fxGroup = new SkillGroupBase();
        fxGroup.Init(unit,tarunit,this.ConfigData);
        List<SkillPartBase> skillPart = new List<SkillPartBase>();
        skillPart.Add(new SkillPart_CreateCastFx(fxGroup,new SkillPartConditionBase())
        {
            UseShotPoint = false,
            goScale = 1f * Vector3.one,
            fxOffsetPos = new Vector3(0f,0.5f,0f),
            fxName = ConfigData.SkillCastObjName,
            LiveTime = 1.5f,
            delayTime = 0f,
            needAddToPlayer = false
        });
        skillPart.Add(new SkillPart_EndAttackWithTime(fxGroup,new SkillPartConditionBase(),1.5f,true));
        // The first entry gives the summon id and the number of entries is passed as the count, so
        // "5|5|5" gives 3.
        skillPart.Add(new SkillPart_SummonOnDeath(fxGroup,new SkillPartConditionBase(),unit.transform.position,int.Parse(extensionDatas[0]),0f,extensionDatas.Length,true)
        {
            tarType = unit.UnitType,
            tarStar = unit.FightUnit.Star,
            tarLevel = unit.FightUnit.Level
        });
        fxGroup.SetParts(skillPart);
        curSkillGrp.Add(fxGroup);
        SetGroups(curSkillGrp);
    }

}
