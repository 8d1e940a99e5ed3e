using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Melee hit with damage at 0.85 s; the attack ends at 1.5 s, after the hit.
/// </summary>
public class Skill_1024 : SkillEntityBase
{
    public Skill_1024(int id) : base(id)
    {

    }
    public const int ID = 1024;
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);
        //释放技能方式

        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        //技能执行内容
        skillParts.Add(new SkillPart_TargetAttack(part, new SkillPartConditionBase(), tarunit, 0.85f, SkillDamageTarget.Enemy));
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));
        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 1.5f, true));
        // The caster keeps facing the target for the full attack.
        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), false, 999f));

        part.SetParts(skillParts);
        skillGroups.Add(part);
        SetGroups(skillGroups);
    }



}
