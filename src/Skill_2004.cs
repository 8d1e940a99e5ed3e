using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chain lightning: hits up to the number of nearby units that GetNearlyUnits returns, with
/// arguments 2 and 10 passed as they stand.
/// </summary>
public class Skill_2004 : SkillEntityBase
{

    public Skill_2004(int id) : base(id)
    {
    }
    public const int ID = 2004;

    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);

        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);

        //技能执行内容
        List<Unit> units = RoomDataManager.Ins.GetNearlyUnits(unit.UnitType, unit.transform.position, 2, 10);

        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        for (int i = 0; i < units.Count; i++)
        {
            // Each target gets its own hit and bolt, all of them timed from cast start rather than
            // chained in order.
            skillParts.Add(new SkillPart_TargetAttack(part, new SkillPartConditionBase(), units[i],0.5f, SkillDamageTarget.Enemy));
            skillParts.Add(new SkillPart_ThunderEffect(part, new SkillPartConditionBase(), units[i], part.BelongUnit.shotPoint,part.skillConfigData.SkillAttackObjName, 0.6f, 0.4f));
        }
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));
        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 1.2f, true));
        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), false, 999f));


        part.SetParts(skillParts);
        skillGroups.Add(part);
        SetGroups(skillGroups);
    }



}
