using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 克拉之夜
/// </summary>
public class Skill_Master_10008: MasterSkillEntityBase
{
    public new const int ID =10008;
    public Skill_Master_10008(int id)
    : base(id)
    {
    }

    /// <summary>
    /// Short effect at the target with a damage area that lasts 1 second and ticks every 0.53
    /// seconds, so at most two ticks land.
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
            goScale = 0.9f * Vector3.one,
            fxOffsetPos = new Vector3(0f,0f,0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1f,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = targetPos
        });
        skillPart.Add(new SkillPart_AddCollider(fxGroup, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Stay,
            damage = ConfigData.Damage,
            hitTimes = 999,
            itttime = 0.53f,
            delayTime = 0f,
            liveTime = 1f
        });
        fxGroup.SetParts(skillPart);
        curSkillGrp.Add(fxGroup);
        SetGroups(curSkillGrp);
    }

   

}
