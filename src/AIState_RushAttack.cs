using UnityEngine;
using Pathfinding;

/// <summary>
/// Keeps casting the skill whose id is the numeric AIParam at the current target every frame,
/// retargeting twice per second.
/// </summary>
public class AIState_RushAttack : AIState_Base
{
    public const StateID AIID = StateID.RushAttack;
    float TimeCounter = 0;
    const float searchFlame = 0.5f;
    public AIState_RushAttack(AISystem fsm) : base(fsm)
    {
        this.stateID = StateID.RushAttack;
    }
    public override void OnUpdate(Unit u)
    {
        TimeCounter += Time.deltaTime;
        // Subtracting rather than zeroing keeps the 0.5 s cadence even when a frame overshoots.
        if (TimeCounter > searchFlame)
        {
            TimeCounter -= searchFlame;
            u.currentTarget = FightTools.FindCurrentTarget(u.UnitType, u.transform.position, 100000000);
        }
        // AIParam must parse as an int, or this throws every frame.
        u.SkillComponent.UseSkill(int.Parse(this.configData.AIParam), u.currentTarget, Vector3.zero, false, -1);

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
