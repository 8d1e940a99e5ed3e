using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 闪电之陨铁
/// </summary>
public class Skill_Passive_102 : PassSkillEntityBase
{
    public new const int ID =102;
    public Skill_Passive_102(int id)
    : base(id)
    {
    }

    /// <summary>
    /// Effect at the unit's position with one-time damage 0.1 seconds later, scaled by the unit's
    /// attack.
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
            goScale = 1.5f * Vector3.one,
            fxOffsetPos = new Vector3(0f,0f,0f),
            fxName = ConfigData.SkillCastObjName,
            LiveTime = 1.5f,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = unit.transform.position
        });
        skillPart.Add(new SkillPart_AddCollider(fxGroup, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit,ConfigData),
            hitTimes = 999,
            liveTime = 0.15f,
            delayTime = 0.1f
        });
        fxGroup.SetParts(skillPart);
        curSkillGrp.Add(fxGroup);
        SetGroups(curSkillGrp);
    }

}
