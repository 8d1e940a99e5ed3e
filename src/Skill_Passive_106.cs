using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能ID                                               
/// </summary>
public class Skill_Passive_106 : PassSkillEntityBase
{
    public const int ID = 106; //技能ID    
    public Skill_Passive_106(int id) : base(id)
    {
    }
    /// <summary>
    /// One effect with a Stay damage zone. It ends early if the caster dies, because deadBreak is
    /// set.
    /// </summary>
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        List<SkillGroupBase> groups = new List<SkillGroupBase>();
        //第一组
        SkillGroupBase first = new SkillGroupBase();
        first.Init(unit, tarunit, ConfigData, false);
        List<SkillPartBase> firstParts = new List<SkillPartBase>();
        //第一步															 
        firstParts.Add(new SkillPart_CreateFx(first, new SkillPartConditionBase()
        {
        }, false)
        {
            fxName = this.ConfigData.SkillCastObjName,
            needAddToPlayer = false,
            deadBreak = true,
            LiveTime = 1.5f,
            goScale = Vector3.one
        });
        // An interval of 999 s means each unit inside is in practice hit once while the 1.5 s
        // effect lives.
        firstParts.Add(new SkillPart_AddCollider(first, new SkillPartConditionBase() { })
        {
            damageType = SkillDamageType.Stay,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 999,
            itttime = 999
        });


        first.SetParts(firstParts);
        groups.Add(first);
        SetGroups(groups);
    }
}
