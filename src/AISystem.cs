using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ai状态机
/// </summary>
public class AISystem
{
    protected Unit curUnit;//当前控制的单位 //怪物
    public AIState_Base currentState;
    List<AIState_Base> aiList = new List<AIState_Base>();
    private bool enableAI = true;
    public AISystem(Unit u)
    {
        curUnit = u;
    }

    /// <summary>
    /// A confused unit or disabled AI freezes the current state: no transition and no OnUpdate.
    /// </summary>
    public void Update()
    {
        if (curUnit.confusing)
        {
            return;
        }
        if (!enableAI)
        {
            return;
        }
        CheckNextAI();
        if (currentState != null)
        {
            currentState.OnUpdate(curUnit);
        }

    }

    public void EnableAI()
    {
        enableAI = true;
    }

    public void DisableAI()
    {
        enableAI = false;
    }

    /// <summary>
    /// Duplicate IDs are warned about but still added; the earlier entry in sorted order wins.
    /// </summary>
    public void AddState(AIState_Base s)
    {
        foreach (AIState_Base sl in this.aiList)
        {
            if (sl.ID == s.ID)
            {
                Debug.LogWarning("--------------------------------添加同类型AI警告---------------------------------");
            }
        }
        this.aiList.Add(s);
    }

    /// <summary>
    /// idArray is comma-separated state ids; Attack and ChargeAttack share one class but each gets
    /// its own config.
    /// </summary>
    public void AddStates(string idArray)
    {
        string[] ids = idArray.Split(',');
        foreach (string _id in ids)
        {
            int id = int.Parse(_id);
            AIState_Base a = null;
            switch ((StateID)id)
            {
                case StateID.Attack:
                case StateID.ChargeAttack:
                    a = new AIState_Attack(this);
                    break;
                case StateID.SearchEnemy:
                    a = new AIState_SearchEnemy(this);
                    break;
                case StateID.Stand:
                    a = new AIState_Stand(this);
                    break;
                case StateID.Stroll:
                    a = new AIState_Stroll(this);
                    break;
                case StateID.WaitingForAttack:
                    a = new AIState_WaitingForAttack(this);
                    break;
                case StateID.RushAttack:
                    a = new AIState_RushAttack(this);
                    break;
                default:
                    Debug.LogError("AI ID配置错误！！！");
                    break;
            }
            if (a != null)
            {
                a.Init(RefAIConfigList.Instance.Get(id));
                this.AddState(a);
            }
            
        }
        this.SortStateByPriority();
    }

    /// <summary>
    /// Orders aiList so higher Priority comes first.
    /// </summary>
    public void SortStateByPriority()
    {
        if (this.aiList == null)
        {
            Debug.LogError("aiSlist == null");
            return;
        }
        AIState_Base s = null;
        for (int i = 0; i < this.aiList.Count; i++)
        {
            for (int j = 0; j < this.aiList.Count; j++)
            {
                if (this.aiList[j].Priority < this.aiList[i].Priority)
                {
                    s = this.aiList[i];
                    this.aiList[i] = this.aiList[j];
                    this.aiList[j] = s;
                }
            }
        }
    }

    public void DeleteState(AIState_Base s)
    {
        if (this.aiList.Contains(s))
        {
            this.aiList.Remove(s);
        }
    }

    //检测下一个状态
    private void CheckNextAI()
    {
        AIState_Base _s = null;
        for (int i = 0; i < this.aiList.Count; i++)
        {
            if (this.aiList[i].ConfirmCondition(curUnit))
            {
                _s = this.aiList[i];
                break;
            }
        }
        if (_s == null)
        {
            if (this.currentState != null)
            {
                this.currentState.OnExit(curUnit);
            }
            this.currentState = null;
        }
        else if (this.currentState == null || this.currentState.ID != _s.ID)
        {
            if (this.currentState != null)
            {
                this.currentState.OnExit(curUnit);
            }
            this.currentState = _s;
            this.currentState.OnEnter(curUnit);
        }
    }


}
