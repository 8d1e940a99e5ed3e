using UnityEngine;
using Pathfinding;

/// <summary>
/// Turns the unit to face a live target, flattened to the ground plane, only while it is not
/// attacking.
/// </summary>
public class AIState_WaitingForAttack : AIState_Base
{
    public const StateID AIID = StateID.WaitingForAttack;
    public AIState_WaitingForAttack(AISystem fsm) : base(fsm)
    {
        this.stateID = StateID.WaitingForAttack;
    }
    public override void OnUpdate(Unit u)
    {
        if (u.currentTarget != null && !u.currentTarget.Dead && !u.IsAttack)
        {
            Vector3 unitPos = u.transform.position;
            Vector3 enemyPos = u.currentTarget.transform.position;

            u.SetRotation(new Vector3(enemyPos.x, 0, enemyPos.z) - new Vector3(unitPos.x, 0, unitPos.z), true);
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
    }
}
