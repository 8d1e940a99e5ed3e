using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Jumps onto the target and removes itself after the shared delay; the unit is invincible for the
/// whole skill.
/// </summary>
public class Skill_1021 : SkillEntityBase
{
    public Skill_1021(int id) : base(id)
    {

    }
    public const int ID = 1021;

    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);


        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);
        //释放技能方式
        float delay = 0.6f;
        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        // A buffTime of -1 together with the KillSelf step means the buff outlives the unit rather
        // than timing out.
        BuffData buff = new BuffData()
        {
            buffTime = -1,
            buffIttTime = 999f,
            buffType = BuffType.Invincible
        };

        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), false, 999f));
        skillParts.Add(new SkillPart_AddBuff(part, new SkillPartConditionBase(), new List<BuffData>() { buff }));
        // Jumps to where the target stood at cast time, so the landing point does not follow a
        // moving target.
        skillParts.Add(new SkillPart_DoUnitJump(part, new SkillPartConditionBase(), tarunit.transform.position, delay, 2f));
        skillParts.Add(new SkillPart_TargetAttack(part, new SkillPartConditionBase())
        {
            targetUnit = tarunit,
            delayAttackTime = delay,
            damageTarget = SkillDamageTarget.Enemy,
            needAddBuff = false
        });
        // The same delay drives the jump, the hit, the kill and the landing effect, so they all
        // land together at 0.6 s.
        skillParts.Add(new SkillPart_KillSelf(part, new SkillPartCondition_Time(delay, unit), true));
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));


        // The target position is captured here and kept even after the caster is gone, because
        // deadBreak is false.
        skillParts.Add(new SkillPart_CreateFx(part, new SkillPartCondition_Time(delay, unit, true), true)
        {
            fxName = "20017_2",
            deadBreak = false,
            LiveTime = 1f,
            goScale = Vector3.one,
            addMainGoFxGo = true,
            tarPos = tarunit.transform.position
        });

        
        //技能执行内容
        SkillPart_AddCollider colliderPart = new SkillPart_AddCollider(part, new SkillPartCondition_Time(delay, unit, true))
        {
            itttime = 999,
            hitTimes = 999,
            damageType = SkillDamageType.Stay,
            liveTime = 0.3f,

        };
        skillParts.Add(colliderPart);

        part.SetParts(skillParts);
        skillGroups.Add(part);
        SetGroups(skillGroups);
    }

}
