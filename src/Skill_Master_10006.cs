using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大地脉冲
/// </summary>
public class Skill_Master_10006: MasterSkillEntityBase
{
    public new const int ID =10006;
    public Skill_Master_10006(int id)
    : base(id)
    {
    }

    /// <summary>
    /// A lasting ground effect at the target with a damage area that keeps hitting units standing
    /// in it.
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
            goScale = 1.38f * Vector3.one,
            fxOffsetPos = new Vector3(0f,0f,0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 3f,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = targetPos
        });
        skillPart.Add(new SkillPart_AddCollider(fxGroup, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Stay,
            damage = ConfigData.Damage,
            hitTimes = 999,
            itttime = 0.2f,
            delayTime = 0f
        });
        fxGroup.SetParts(skillPart);
        curSkillGrp.Add(fxGroup);
        SetGroups(curSkillGrp);
    }

    
}
