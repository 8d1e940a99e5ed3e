using System;
using UnityEngine;

/// <summary>		
/// 技能块的基类	
/// </summary>
public abstract class SkillPartBase
{
    protected SkillPartState partState = SkillPartState.Waitting;
    protected SkillPartConditionBase conditionBase;
    protected SkillGroupBase tv;
    public abstract void Start();
    public abstract void Action();
    public SkillPartState PartState
    {
        get { return partState; }
    }
    protected float GroundHeight = 0.3f;
    /// <summary>
    /// Scales a base value by level. Master skills use the stored player skill level with star 1,
    /// and others use the owning unit's level and star, both with a 0.1 factor.
    /// </summary>
    public int GetValue(int value)
    {
        if (tv.belongEntity is MasterSkillEntityBase)
        {
            return CommonFunction.GetPropertyValue(value, BasePrefData<PlayerSkill>.Instance.GetLevel(this.tv.skillConfigData.ID), 1, 0.1f);
        }
        else
        {
            return CommonFunction.GetPropertyValue(value, tv.BelongUnit.FightUnit.Level, tv.BelongUnit.FightUnit.Star, 0.1f);
        }
    }
    public SkillPartBase(SkillGroupBase _belongGroup, SkillPartConditionBase condition)
    {
        tv = _belongGroup;
        conditionBase = condition;
    }
    public virtual void End()
    {
        partState = SkillPartState.End;
    }
    /// <summary>
    /// Action runs only from the frame after Start, because the state changes after the Running
    /// check.
    /// </summary>
    public virtual void Update()
    {
        if (partState == SkillPartState.Running)
        {
            Action();
        }
        if (partState == SkillPartState.Waitting)
        {
            conditionBase.OnUpdate();
            if (conditionBase.CheckCondition())
            {
                partState = SkillPartState.Running;
                Start();
            }
        }
    }
}
