/*
 * Defines conditions that each answer one yes/no question about a Unit for the AI. Every condition
 * is built from a string parameter, which the base ignores and subclasses may parse, and reports
 * its kind through Type. Most checks first require the unit's current target to exist and be
 * alive, returning false otherwise. They then compare distance, charge time or walk time, or read
 * state flags from the unit and its skill component.
 */
using System;
using UnityEngine;

#region ai condition base
public abstract class AICondition_Base
{
    /// <summary>
    /// Set by each subclass constructor; the base constructor leaves it at the enum default.
    /// </summary>
    protected AIConditionType type;
    public AIConditionType Type
    {
        get
        {
            return type;
        }
    }

    public AICondition_Base(string param)
    {

    }
    public abstract bool CheckCondition(Unit unit);
}
#endregion

public class AICondition_CanAttack : AICondition_Base
{
    #region 构造函数在父类    
    public AICondition_CanAttack(string para) : base(para)
    {
        type = AIConditionType.CanAttack;
    }
    #endregion

    #region 检测逻辑
    public override bool CheckCondition(Unit unit)
    {
        // True only when some skill can be used at the current distance to a live target.
        if (unit.currentTarget != null && !unit.currentTarget.Dead)
        {
            if (unit.SkillComponent.HasSkillCanUseInThisDis(unit.DisForCurrentTarget))
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}

public class AICondition_CanMove : AICondition_Base
{
    #region 构造函数在父类
    public AICondition_CanMove(string para)
        : base(para)
    {
        type = AIConditionType.CanMove;
    }
    #endregion

    #region 检测逻辑
    public override bool CheckCondition(Unit unit)
    {
        return unit.CanMove;
    }
    #endregion
}

public class AICondition_ChargeFullPower : AICondition_Base
{
    #region 构造函数在父类
    /// <summary>
    /// Found on the first check that has a live target and then cached for this condition instance.
    /// The instance therefore stays tied to the first unit it checked.
    /// </summary>
    private UnitComponent_Charge _chargeComponent;
    private float _chargeMaxTime;
    public AICondition_ChargeFullPower(string para) : base(para)
    {
        // The parameter is split on '|' and only the first part is read as an integer threshold.
        // For example, "3|5" gives 3 and the rest is ignored.
        var strs = para.ToStrs('|');
        this.type = AIConditionType.ChargeFullPower;
        _chargeMaxTime = strs[0].ToInt();
    }
    #endregion
    #region 检测逻辑
    public override bool CheckCondition(Unit unit)
    {
        if (unit.currentTarget != null && !unit.currentTarget.Dead)
        {
            if (_chargeComponent == null) GetCharge(unit);
            // Reaching the threshold counts: a ChargeClock of exactly 3 against a threshold of 3
            // returns true.
            if (_chargeComponent.ChargeClock >= _chargeMaxTime) return true;
        }
        return false;
    }
    void GetCharge(Unit unit)
    {
        // Scans every component and keeps the last UnitComponent_Charge found.
        int count = unit.unitComponents.Count;
        for (int i = 0; i < count; i++)
        {
            UnitComponent_Charge t = unit.unitComponents[i] as UnitComponent_Charge;
            if (t != null) _chargeComponent = t;
        }
    }
    #endregion
}

public class AICondition_ExistEnemy : AICondition_Base
{
    #region 构造函数在父类
    public AICondition_ExistEnemy(string para) : base(para)
    {
        type = AIConditionType.ExistEnemy;
    }
    #endregion
    #region 检测逻辑
    public override bool CheckCondition(Unit unit)
    {
        // Ignores the current target; true whenever the room holds any attack target for this
        // unit's type.
        if (RoomDataManager.Ins.GetAtkTargetUnitList(unit.UnitType).Count > 0)
        {
            return true;
        }
        return false;
    }
    #endregion
}

public class AICondition_InAttackDistance : AICondition_Base
{
    #region 构造函数在父类
    private bool result;
    public AICondition_InAttackDistance(string para) : base(para)
    {
        type = AIConditionType.InAttackDistance;
    }
    #endregion
    #region 检测逻辑
    public override bool CheckCondition(Unit unit)
    {
        // Reset on every call so a result from an earlier check cannot carry over.
        result = false;
        if (unit.currentTarget != null && !unit.currentTarget.Dead)
        {
            // Either an attack animation in progress or a distance below MinAttackDis is enough.
            if (unit.SkillComponent.InAttackAni) result = true;
            if (unit.DisForCurrentTarget < unit.SkillComponent.MinAttackDis) result = true;
        }
        return result;
    }
    #endregion
}

public class AICondition_NULL : AICondition_Base
{
    #region 构造函数在父类
    public AICondition_NULL(string para) : base(para)
    {
        type = AIConditionType.NULL;
    }
    #endregion
    #region 检测逻辑
    /// <summary>
    /// Always true, so a rule using it is never blocked.
    /// </summary>
    public override bool CheckCondition(Unit unit)
    {
        return true;
    }
    #endregion
}

public class AICondition_OutOfAttackDistance : AICondition_Base
{
    #region 构造函数在父类    
    public AICondition_OutOfAttackDistance(string para) : base(para)
    {
        type = AIConditionType.OutOfAttackDistance;
    }
    #endregion

    #region 检测逻辑
    public override bool CheckCondition(Unit unit)
    {
        if (unit.currentTarget != null && !unit.currentTarget.Dead)
        {
            // A distance at or above MinAttackDis but not above GetMaxCanAttackNow satisfies
            // neither this condition nor InAttackDistance, unless an attack animation is running.
            if (unit.DisForCurrentTarget > unit.SkillComponent.GetMaxCanAttackNow())
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}

public class AICondition_WaitForStand : AICondition_Base
{
    #region 构造函数在父类
    public AICondition_WaitForStand(string para) : base(para)
    {
        type = AIConditionType.WaitForStand;
    }
    #endregion
    #region 检测逻辑
    public override bool CheckCondition(Unit unit)
    {
        // Returns the unit's flag directly, with no target check.
        return unit.waitForStand;
    }
    #endregion
}

public class AICondition_WalkTime : AICondition_Base
{
    #region 构造函数在父类
    private float targetTime;
    public AICondition_WalkTime(string para) : base(para)
    {
        this.type = AIConditionType.WalkTime;
        // The whole parameter is parsed as one float, such as "2.5". A value that does not parse
        // throws here, when the condition is built.
        this.targetTime = para.ToFloat();
    }
    #endregion
    #region 检测逻辑
    public override bool CheckCondition(Unit unit)
    {
        if (unit.currentTarget != null && !unit.currentTarget.Dead)
        {
            // Strictly greater: with targetTime 2.5, a walk time of exactly 2.5 is not enough.
            if (unit.SkillComponent.unAttackAndWalkTime > this.targetTime)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
