using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Melee hit on the locked target, with damage applied at 0.95 s into the animation.
/// </summary>
public class Skill_1022 : SkillEntityBase
{
    public Skill_1022(int id) : base(id)
    {

    }
    public const int ID = 1022;
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);

        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);
        //释放技能方式

        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        //技能执行内容
        skillParts.Add(new SkillPart_TargetAttack(part,new SkillPartConditionBase(),tarunit,0.95f,SkillDamageTarget.Enemy));
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));
        // The attack ends at 1.4 s, which is after the 0.95 s hit, so the hit is never cut off.
        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 1.4f, true));

        // A time of 999 keeps the unit facing the target for the whole attack.
        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), false,999f));

        part.SetParts(skillParts);
        skillGroups.Add(part);
        SetGroups(skillGroups);
    }


}
