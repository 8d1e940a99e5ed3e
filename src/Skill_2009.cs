using System.Collections.Generic;
using Valnotia.Timer;
using UnityEngine;

/// <summary>
/// 技能2009
/// </summary>
public class Skill_2009 : SkillEntityBase
{
    public const int ID = 2009;

    public Skill_2009(int id) : base(id)
    {
    }

    //Setting
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);

        Vector3 tarPos = tarunit.transform.position;
        Vector3 startPos = unit.shotPoint.position;
        var distance = Vector3.Distance(tarPos, startPos);
        // Clamped to at least 0.01 so a zero distance still gives a positive flight time.
        var flyTime = Mathf.Clamp(distance / ConfigData.FlySpeed, 0.01f, 999f);

        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        //PartGroup1
        SkillGroupBase skillGroupBase = new SkillGroupBase();
        skillGroupBase.Init(unit, tarunit, ConfigData, false);

        var skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_CreateFx(skillGroupBase, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one * 1f, fxOffsetPos = Vector3.zero, fxName = ConfigData.SkillCastObjName,
            LiveTime = flyTime, delayTime = 0.5f,
            needLogicFinish = true, deadBreak = true
        });

        // A zero-damage, single-hit collider that only detects arrival. It ignores buffs, and the
        // real damage comes from the follow-up group.
        skillParts.Add(new SkillPart_AddCollider(skillGroupBase, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = 0, hitTimes = 1,
            ignoreBuff = true
        });
        // The projectile flies in a straight line to the target at the configured speed.
        skillParts.Add(new SkillPart_FlyFollow(skillGroupBase, new SkillPartConditionBase(), FlyMode.Line,
            ConfigData.FlySpeed));
        skillParts.Add(new SkillPart_PlayAni(skillGroupBase, new SkillPartConditionBase(), ConfigData.AttackAniName));
        //关闭攻击
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroupBase, new SkillPartConditionBase(), 0.75f));
        //一直面对攻击目标
        skillParts.Add(new SkillPart_AimUnit(skillGroupBase, new SkillPartConditionBase(), false, 999f));
        //UserBehaviour

        skillGroupBase.SetParts(skillParts);

        //GroupTwo
        SkillGroupBase skillGroupBaseEnd = new SkillGroupBase();
        skillGroupBaseEnd.Init(unit, tarunit, ConfigData, false);
        var skillPartsEnd = new List<SkillPartBase>();

        // The explosion effect spawns where the projectile ended.
        skillPartsEnd.Add(new SkillPart_CreateFxInheritPos(skillGroupBaseEnd, new SkillPartConditionBase(), false)
        {
            goScale = Vector3.one * 1.8f, fxOffsetPos = new Vector3(0, 0f, 0), fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1f, delayTime = 0f
        });

        // Area damage that can hit many units, opened 0.1s after impact for 0.15s.
        skillPartsEnd.Add(new SkillPart_AddCollider(skillGroupBaseEnd, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData), hitTimes = 999,
            liveTime = 0.15f, delayTime = 0.1f,
        });


        skillGroupBaseEnd.SetParts(skillPartsEnd);
        // The follow-up group runs when the projectile group finishes, so only the first group is
        // registered.
        skillGroupBase.SetNext(skillGroupBaseEnd);


        skillGroups.Add(skillGroupBase);


        SetGroups(skillGroups);
    }
}
