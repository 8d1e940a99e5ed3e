using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Straight-line projectile fired from the shot point, hitting once.
/// </summary>
public class Skill_1002:SkillEntityBase{
	public const int ID = 1002;

	public Skill_1002 (int id):base (id) { }

	public override void InitSkill (Unit unit, Unit tarunit, int lv)
	{
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroupList = new List<SkillGroupBase>();

        SkillGroupBase skillGroup1 = new SkillGroupBase();
        skillGroup1.Init(unit, tarunit, ConfigData);
        //18帧后伤害
        float delayAtkTime = 18f / 30;

        List<SkillPartBase> skillPartList1 = new List<SkillPartBase>();
        skillPartList1.Add(new SkillPart_CreateFx(skillGroup1, new SkillPartConditionBase())
        {
            UseShotPoint = true,
            goScale = Vector3.one * 0.45f,
            fxOffsetPos = Vector3.zero,
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 6,
            delayTime = delayAtkTime,
            deadBreak = true,
        });
        // Line mode flies straight, where skill 1001 follows its target.
        skillPartList1.Add(new SkillPart_FlyFollow(skillGroup1, new SkillPartConditionBase(), FlyMode.Line, ConfigData.FlySpeed));
        skillPartList1.Add(new SkillPart_AddCollider(skillGroup1, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitEffectRes = ConfigData.SkillHitEffectObjName,
            hitTimes = 1
        });
        skillPartList1.Add(new SkillPart_PlayAni(skillGroup1, new SkillPartConditionBase(), ConfigData.AttackAniName, true, 0.1f));
        skillPartList1.Add(new SkillPart_EndAttackWithTime(skillGroup1, new SkillPartConditionBase(), 1f));
        skillPartList1.Add(new SkillPart_AimUnit(skillGroup1, new SkillPartConditionBase(), true, delayAtkTime));

        skillGroup1.SetParts(skillPartList1);
        skillGroupList.Add(skillGroup1);
        SetGroups(skillGroupList);
    }
}
