using UnityEngine;

public class Buff_Numbness : BuffBase
{
    private bool isMoving;

    public Buff_Numbness(Unit u, BuffData _buffData) : base(u, _buffData)
    {
        
    }

    public override void BuffStart()
    {
        // Remembers the walking state so that BuffEnd can restore it.
        isMoving = belongUnit.animator.GetBool("Move");
        belongUnit.SetBool("Move", false);
        belongUnit.UnitState[4]++;
        belongUnit.SkillComponent.BreakSkill();
        belongUnit.AISystem.DisableAI();
        belongUnit.AISystem.currentState = null;
        belongUnit.agent.enabled = false;
        belongUnit.animator.Play("idle");
    }

    public override void BuffAction()
    {
    }

    public override void BuffEnd()
    {
        base.BuffEnd();
        belongUnit.UnitState[4]--;
        if (belongUnit.UnitState[4] > 0)
        {
            return;
        }
        belongUnit.SetBool("Move", isMoving);
        belongUnit.AISystem.EnableAI();
        // Re-enabled only when no other effect still holds this state.
        if (belongUnit.UnitState[2] <= 0)
            belongUnit.agent.enabled = true;
    }
}
