using UnityEngine;
using Pathfinding;
/// <summary>
/// Wanders, calling walkRandomly every 0.1 s; subtracting keeps that rate when frames overshoot.
/// </summary>
public class AIState_Stroll : AIState_Base
{
    public const StateID AIID = StateID.Stroll;
    float timeCounter;
    public AIState_Stroll(AISystem fsm) : base(fsm)
    {
        this.stateID = StateID.Stroll;
        timeCounter = 0;
    }
    public override void OnUpdate(Unit u)
    {
        timeCounter += Time.deltaTime;
        if (timeCounter > 0.1f) 
        {
            timeCounter -= 0.1f;
            u.walkRandomly();
        }
    }

    public override void OnExit(Unit unit)
    {
        base.OnExit(unit);
        unit.agent.isStopped = true;
        unit.SetBool(AnimationHash.Move, false);
    }

    public override void OnEnter(Unit unit)
    {
        base.OnEnter(unit);
        unit.agent.isStopped = false;
        // Guards units without an animator, which the other states do not check.
        if(unit.animator!=null)
            unit.SetBool(AnimationHash.Move, true);
        unit.SetAIRandomPath();
    }
}
