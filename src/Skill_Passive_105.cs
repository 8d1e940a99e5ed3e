using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能ID                                               
/// </summary>
public class Skill_Passive_105 : PassSkillEntityBase
{
    public const int ID = 105; //技能ID    
    public Skill_Passive_105(int id) : base(id)
    {
    }

    /// <summary>
    /// Adds the configured buffs to the caster, then ends the attack after 0.1 s.
    /// </summary>
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        List<SkillGroupBase> groups = new List<SkillGroupBase>();
        //第一组
        SkillGroupBase first = new SkillGroupBase();
        first.Init(unit, tarunit, ConfigData, false);
        List<SkillPartBase> firstParts = new List<SkillPartBase>();

        //第一步

        List<BuffData> datas = BuffManager.Ins.GetBuffDatas(unit, tarunit, ConfigData.SkillBuff);

        firstParts.Add(new SkillPart_AddBuff(first, new SkillPartConditionBase()
        {
        }, datas));


        firstParts.Add(new SkillPart_EndAttackWithTime(first, new SkillPartConditionBase() { }, 0.1f, false));
        first.SetParts(firstParts);



        groups.Add(first);


        SetGroups(groups);
    }

}
