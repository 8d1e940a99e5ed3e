using System.Collections.Generic;
using Valnotia.Timer;
using UnityEngine;


/// <summary>
/// 技能2017
/// </summary>
public class Skill_2017 : SkillEntityBase
{
    public const int ID = 2017;

    public Skill_2017(int id) : base(id)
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

        var skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_PlayAni(skillGroupBase, new SkillPartConditionBase(), ConfigData.AttackAniName));
        //一直面对攻击目标
        skillParts.Add(new SkillPart_AimUnit(skillGroupBase, new SkillPartConditionBase(), false, 999f));

        // An optional ObjFlag child on the caster serves as the hook anchor. The bool cast uses
        // Unity's null check, so a destroyed object also gives null.
        var flag = skillGroupBase.BelongUnit.GetComponentInChildren<ObjFlag>();
        // Hook on the target with a duration of 1.05.
        skillParts.Add(new SkillPart_Hook(skillGroupBase, new SkillPartConditionBase(),tarunit, 1.05f,(bool)flag?flag.gameObject:null));
        //UserBehaviour

        skillGroupBase.SetParts(skillParts);


        skillGroups.Add(skillGroupBase);
        //UserBehaviour
        SetGroups(skillGroups);
    }
}
