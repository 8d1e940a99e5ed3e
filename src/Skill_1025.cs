using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// A quick melee hit at 0.3 s; the attack ends at 1.3 s.
/// </summary>
public class Skill_1025 : SkillEntityBase
{
    public Skill_1025(int id) : base(id)
    {

    }
    public const int ID = 1025;
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);

        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);
        //释放技能方式

        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        //技能执行内容
        skillParts.Add(new SkillPart_TargetAttack(part, new SkillPartConditionBase(), tarunit, 0.3f, SkillDamageTarget.Enemy));
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));
        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 1.3f, true));
        // The caster keeps facing the target until the attack ends.
        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), false, 999f));

        part.SetParts(skillParts);
        skillGroups.Add(part);
        SetGroups(skillGroups);
    }


}
