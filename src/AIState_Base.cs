using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/// <summary>
/// Base for one AI behaviour; AISystem enters the first state, in priority order, whose conditions
/// all hold.
/// </summary>
public abstract class AIState_Base
{
    protected StateID stateID;//状态机ID
    protected AISystem fsm;
    protected AIConfigData configData;
    public StateID ID
    {
        get
        {
            return stateID;
        }
    }
    public int Priority
    {
        get
        {
            return configData.Priority;
        }
    }
    protected Dictionary<AIConditionType, AICondition_Base> conditions = new Dictionary<AIConditionType, AICondition_Base>();
    // 构造函数 以状态机为参数，只允许这种构造;
    public AIState_Base(AISystem fsm)
    {
        this.fsm = fsm;
    }

    /// <summary>
    /// ConditionConfig is "type:param" entries joined by ';', e.g. "1;3:2" gives type 1 with empty
    /// param and type 3 with param "2". A non-numeric type makes int.Parse throw; unknown types are
    /// skipped.
    /// </summary>
    public void Init(AIConfigData aIConfig)
    {
        this.configData = aIConfig;
        string[] conditionArray = this.configData.ConditionConfig.Split(';');

        AICondition_Base condition = null;
        for (int i = 0; i < conditionArray.Length; i++)
        {
            condition = null;
            string[] conditions = conditionArray[i].Split(':');
            AIConditionType AICT = (AIConditionType)int.Parse(conditions[0]);
            string param = conditions.Length > 1 ? conditions[1] : "";
            switch (AICT)
            {
                case AIConditionType.NULL:
                    condition = new AICondition_NULL(param);
                    break;
                case AIConditionType.ExistEnemy:
                    condition = new AICondition_ExistEnemy(param);
                    break;
                case AIConditionType.InAttackDistance:
                    condition = new AICondition_InAttackDistance(param);
                    break;
                case AIConditionType.OutOfAttackDistance:
                    condition = new AICondition_OutOfAttackDistance(param);
                    break;
                case AIConditionType.CanMove:
                    condition = new AICondition_CanMove(param);
                    break;
                case AIConditionType.CanAttack:
                    condition = new AICondition_CanAttack(param);
                    break;
                case AIConditionType.WaitForStand:
                    condition = new AICondition_WaitForStand(param);
                    break;
                case AIConditionType.WalkTime:
                    condition = new AICondition_WalkTime(param);
                    break;
                case AIConditionType.ChargeFullPower:
                    condition = new AICondition_ChargeFullPower(param);
                    break;
            }
            if (condition != null)
            {
                this.AddCondition(condition);
            }
        }
    }

    /// <summary>
    /// All conditions must pass; a state with no conditions always passes.
    /// </summary>
    public bool ConfirmCondition(Unit unit)
    {
        foreach (AICondition_Base _base in conditions.Values)
        {
            if (!_base.CheckCondition(unit))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Conditions are keyed by type, so a second condition of the same type is logged and dropped,
    /// not added.
    /// </summary>
    public void AddCondition(AICondition_Base _Base)
    {
        if (!conditions.ContainsKey(_Base.Type))
        {
            conditions.Add(_Base.Type, _Base);
        }
        else
        {
            Debug.LogError("重复添加AI条件:" + _Base.Type);
        }
    }
    public void DeleteCondition(AICondition_Base _Base)
    {
        if (conditions.ContainsKey(_Base.Type))
        {
            conditions.Remove(_Base.Type);
        }
    }



    // 虚函数
    public virtual void OnEnter(Unit unit) { }

    // 虚函数
    public virtual void OnExit(Unit unit) { }

    public abstract void OnUpdate(Unit unit);
}
