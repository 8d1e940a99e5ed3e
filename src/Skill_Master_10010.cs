using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 召唤英灵
/// </summary>
public class Skill_Master_10010 : MasterSkillEntityBase
{
    public new const int ID =10010;

    public Skill_Master_10010(int id)
        : base(id)
    {
    }

    /// <summary>
    /// Long-lived summon circle at the target that calls monsters after a 1 second wait.
    /// </summary>
    public override void InitSkill(Vector3 targetPos,int lv)
    {
        base.InitSkill(targetPos,lv);
        List<SkillGroupBase> curSkillGrp = new List<SkillGroupBase>();

        SkillGroupBase fxGroup = new SkillGroupBase();
        fxGroup.SetLv(lv);
        fxGroup.Init(null,null,this.ConfigData);
        List<SkillPartBase> skillPart = new List<SkillPartBase>();
        skillPart.Add(new SkillPart_CreateFx(fxGroup,new SkillPartConditionBase(),true)
        {
            UseShotPoint = false,
            goScale = 1f * Vector3.one,
            fxOffsetPos = new Vector3(0f,0f,0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 11.5f,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = targetPos,
            needLogicFinish = false
        });
        // The summon radius is 0.5 less than the skill range so summoned units stay inside the
        // circle.
        skillPart.Add(new SkillPart_CallMonster(fxGroup,new SkillPartCondition_Time(1f),6,10.2f,0.5f,ConfigData.SkillRange - 0.5f));
        fxGroup.SetParts(skillPart);
        curSkillGrp.Add(fxGroup);
        SetGroups(curSkillGrp);
    }

}
