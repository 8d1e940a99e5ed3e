/*
 * Drives a unit in the attack state. Attack is called every frame, the current target is replaced
 * by a fresh search on a timer, and leaving the state halts the navigation agent and clears Move
 * through SetBool.
 */
using UnityEngine;

public class AIState_Attack : AIState_Base
{
    #region 
    public const StateID AIID = StateID.Attack;
    private float TimeCounter = 0F;
    private const float searchFlame = 0.5f;
    #endregion
    public AIState_Attack(AISystem fsm) : base(fsm)
    {
        this.stateID = StateID.Attack;
    }
    public override void OnUpdate(Unit u)
    {
        TimeCounter += Time.deltaTime;
        if (TimeCounter > searchFlame)
        {
            // Subtracting instead of zeroing keeps the leftover time. For example, 0.48 + 0.05 =
            // 0.53 triggers a search and leaves 0.03.
            TimeCounter -= searchFlame;
            u.currentTarget = FightTools.FindCurrentTarget(u.UnitType, u.transform.position, 1e+08f, null);//进行一次低频率的查找，不要在意频繁产生垃圾，这和产生怪物无区别
        }
        u.Attack();
    }

    public override void OnExit(Unit unit)
    {
        base.OnExit(unit);
        //停止朝目的地移动
        unit.agent.isStopped = true;
        unit.SetBool("Move", false);
    }

    public override void OnEnter(Unit unit)
    {
        base.OnEnter(unit);
    }
}
