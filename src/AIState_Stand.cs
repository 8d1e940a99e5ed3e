using UnityEngine;
using Pathfinding;

/// <summary>
/// Idle state: stops the agent on entry and does nothing per frame.
/// </summary>
public class AIState_Stand : AIState_Base
{

    public const StateID AIID = StateID.Stand;
    public AIState_Stand(AISystem fsm) : base(fsm)
    {
        this.stateID = StateID.Stand;
    }
    public override void OnUpdate(Unit u)
    {

    }

    public override void OnExit(Unit unit)
    {
        base.OnExit(unit);
    }

    public override void OnEnter(Unit unit)
    {
        base.OnEnter(unit);
        unit.agent.isStopped = true;
        unit.SetBool(AnimationHash.Move, false);
    }
}
