using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 信仰之力
/// </summary>
public class Skill_Master_10003: MasterSkillEntityBase
{
    public new const int ID =10003;
    public Skill_Master_10003(int id)
    : base(id)
    {
    }

    /// <summary>
    /// Spawns the cast effect at the target and a single-hit damage area 0.1 seconds later, alive
    /// for 0.15 seconds.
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
            fxName = ConfigData.SkillCastObjName,
            LiveTime = 1.5f,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = targetPos
        });
        skillPart.Add(new SkillPart_AddCollider(fxGroup, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = ConfigData.Damage,
            hitTimes = 999,
            liveTime = 0.15f,
            delayTime = 0.1f
        });
        fxGroup.SetParts(skillPart);
        curSkillGrp.Add(fxGroup);
        SetGroups(curSkillGrp);
    }

}
