using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 日月齐天
/// </summary>
public class Skill_Master_10012 : MasterSkillEntityBase
{
    public new const int ID =10012;

    public Skill_Master_10012(int id)
        : base(id)
    {
    }

    /// <summary>
    /// Effect at the target with a damage area that ticks once a second for 8 seconds, ending just
    /// before the 8.5 second effect.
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
            goScale = 1.1f * Vector3.one,
            fxOffsetPos = new Vector3(0f,0f,0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 8.5f,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = targetPos
        });
        SkillPart_AddCollider act = new SkillPart_AddCollider(fxGroup, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Stay,
            damage = ConfigData.Damage,
            hitTimes = 999,
            itttime = 1f,
            liveTime = 8f
        };
        
        skillPart.Add(act);
        fxGroup.SetParts(skillPart);
        curSkillGrp.Add(fxGroup);
        SetGroups(curSkillGrp);
    }

}
