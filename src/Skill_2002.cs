using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Summons with a 2.2 s cast; the summon values are passed to the summon step as given.
/// </summary>
public class Skill_2002 : SkillEntityBase
{
    public const int ID = 2002;
    public Skill_2002(int id) : base(id)
    {

    }
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);


        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);

        //技能执行内容
        List<SkillPartBase> skillParts = new List<SkillPartBase>();


     
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));

        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 2.2f));

        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), false, 999f));

        // The arguments are taken as they stand; "20001_1" is the resource name passed to the
        // summon step.
        skillParts.Add(new SkillPart_Summon(part, new SkillPartConditionBase(), 6, 1.5f, 4, false, false ,"20001_1"));

        part.SetParts(skillParts);
        skillGroups.Add(part);
        SetGroups(skillGroups);
    }

}
