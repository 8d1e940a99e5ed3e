using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 左右legacy_Lite
/// </summary>
public class Skill_Passive_101 : PassSkillEntityBase
{
    public new const int ID =101;
    public Skill_Passive_101(int id)
    : base(id)
    {
    }

    
    /// <summary>
    /// Two chained groups at the unit's position: first an effect with a clock item, then an impact
    /// with one-time damage.
    /// </summary>
    public override void InitSkill(Unit unit,Unit tarunit,int lv)
    {
        List<SkillGroupBase> curSkillGrp = new List<SkillGroupBase>();

        SkillGroupBase fxGroup = new SkillGroupBase();
        fxGroup.Init(unit,tarunit,this.ConfigData);
        List<SkillPartBase> skillPart = new List<SkillPartBase>();
        skillPart.Add(new SkillPart_CreateFx(fxGroup,new SkillPartConditionBase(),true)
        {
            UseShotPoint = false,
            goScale = 1.4f * Vector3.one,
            fxOffsetPos = new Vector3(0f,-1f,0f),
            fxName = ConfigData.SkillCastObjName,
            LiveTime = 3f,
            needAddToPlayer = false,
            tarPos = unit.transform.position
        });
        // The clock item takes the unit's position at the moment the skill is built, so later
        // movement does not shift it.
        skillPart.Add(new SkillPart_AddClockItem(fxGroup,new SkillPartConditionBase(),unit.transform.position,2.7f,0.3f));
        fxGroup.SetParts(skillPart);

        SkillGroupBase fxGroup2 = new SkillGroupBase();
        fxGroup2.Init(unit,tarunit,this.ConfigData);
        List<SkillPartBase> skillPart2 = new List<SkillPartBase>();
        skillPart2.Add(new SkillPart_CreateFx(fxGroup2,new SkillPartConditionBase(),true)
        {
            UseShotPoint = false,
            goScale = 1.625f * Vector3.one,
            fxOffsetPos = new Vector3(0f,0f,0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1f,
            needAddToPlayer = false,
            tarPos = unit.transform.position
        });
        skillPart2.Add(new SkillPart_AddCollider(fxGroup2, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit,ConfigData),
            hitTimes = 999,
            liveTime = 0.15f,
        });
        fxGroup2.SetParts(skillPart2);
        // Only the first group is registered; the damage group runs after it through SetNext.
        fxGroup.SetNext(fxGroup2);
        curSkillGrp.Add(fxGroup);
        SetGroups(curSkillGrp);
    }
}
