using System.Collections.Generic;
using Valnotia.Timer;
using UnityEngine;

/// <summary>
/// 技能2012
/// </summary>
public class Skill_2012 : SkillEntityBase
{
    public const int ID = 2012;

    public Skill_2012(int id) : base(id)
    {
    }

    //Setting
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);


        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        //PartGroup1
        SkillGroupBase skillGroupBase = new SkillGroupBase();
        skillGroupBase.Init(unit, tarunit, ConfigData, false);

        // Shared by the effect delay and the aim duration, so the caster keeps facing the target
        // until launch.
        var delayTime = 0.6f;

        var skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_CreateFx(skillGroupBase, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true, goScale = Vector3.one * 0.5f * 0.4f, fxOffsetPos = new Vector3(0, 0f, 0),
            fxName = ConfigData.SkillCastObjName,
            LiveTime = 1f, delayTime = delayTime,
            needAddToPlayer = false,
            deadBreak = true
        });

        skillParts.Add(new SkillPart_PlayAni(skillGroupBase, new SkillPartConditionBase(), ConfigData.AttackAniName));
        //关闭攻击
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroupBase, new SkillPartConditionBase(), 1f));
        //一直面对攻击目标
        skillParts.Add(new SkillPart_AimUnit(skillGroupBase, new SkillPartConditionBase(), true, delayTime));
        // The projectile flies in a jumping arc toward the target.
        skillParts.Add(new SkillPart_FlyFollow(skillGroupBase, new SkillPartConditionBase(), FlyMode.JumpFly,
            ConfigData.FlySpeed));

        //UserBehaviour

        skillGroupBase.SetParts(skillParts);

        //PartGroup1
        SkillGroupBase skillGroupBase1 = new SkillGroupBase();
        skillGroupBase1.Init(unit, tarunit, ConfigData, false);

        var skillParts1 = new List<SkillPartBase>();
        skillParts1.Add(new SkillPart_CreateFxInheritPos(skillGroupBase1, new SkillPartConditionBase(), false)
        {
            goScale = Vector3.one * 1f, fxOffsetPos = new Vector3(0, 0f, 0), fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1f, delayTime = 0f
        });

        skillParts1.Add(new SkillPart_AddCollider(skillGroupBase1, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData), hitTimes = 999,
            liveTime = 0.15f, delayTime = 0f,
            isLockedTarget = true,
        });
        //UserBehaviour

        skillGroupBase1.SetParts(skillParts1);
        skillGroupBase.SetNext(skillGroupBase1);

        skillGroups.Add(skillGroupBase);

        SetGroups(skillGroups);
    }
}
