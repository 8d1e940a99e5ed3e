using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracking projectile: the effect appears 0.42 s after the attack starts, follows the target, and
/// hits once within radius 1.
/// </summary>
public class Skill_1001:SkillEntityBase{
	public const int ID = 1001;

	public Skill_1001 (int id):base (id) { }

	public override void InitSkill (Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);

        List<SkillGroupBase> skillGroupList = new List<SkillGroupBase>();
		
		SkillGroupBase skillGroup1 = new SkillGroupBase ();
        skillGroup1.Init(unit, tarunit, ConfigData);
        // The same delay starts the effect and ends the aim, so the caster faces the target until
        // the shot.
        float delayAtkTime = 0.42f;

        List<SkillPartBase> skillPartList1 = new List<SkillPartBase>();
        skillPartList1.Add(new SkillPart_CreateFx(skillGroup1, new SkillPartConditionBase())
        {
            UseShotPoint = false,
            goScale = Vector3.one * 0.75f,
            fxOffsetPos = Vector3.zero,
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 6,
            delayTime = delayAtkTime,
            deadBreak = true,
        });
        skillPartList1.Add(new SkillPart_FlyFollow(skillGroup1, new SkillPartConditionBase(), FlyMode.FollowTarget, ConfigData.FlySpeed));
        skillPartList1.Add(new SkillPart_AddCollider(skillGroup1, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 1,
            hitEffectRes = ConfigData.SkillHitEffectObjName,
            SkillRangeFx = true,
            SkillRangeFxRadius = 1
        });
        skillPartList1.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName, true, 0.1f));
        // The attack ends 1 s after the start.
        skillPartList1.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1f));
        skillPartList1.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true, delayAtkTime));

        skillGroup1.SetParts(skillPartList1);
        skillGroupList.Add(skillGroup1);
        SetGroups(skillGroupList);
    }
}
