using UnityEngine;

public class Buff_Freeze : BuffBase
{
    private float defaultSpeed = 1;

    public Buff_Freeze(Unit u, BuffData _buffData) : base(u, _buffData)
    {

    }

    public override void BuffStart()
    {
        // UnitState[2] counts active freezes, so overlapping freezes stack. Speed is only restored
        // once the last one ends.
        belongUnit.UnitState[2]++;
        belongUnit.animator.speed = 0;
        belongUnit.SkillComponent.BreakSkill();
        if(belongUnit.IsAttack)
            belongUnit.animator.Play("idle");
        belongUnit.agent.enabled = false;
        belongUnit.RefreshMaterial(belongUnit.UnitType);
    }

    public override void BuffAction()
    {
    }

    public override void BuffEnd()
    {
        base.BuffEnd();
        belongUnit.UnitState[2]--;
        if(belongUnit.UnitState[2]<=0)
        {
            belongUnit.RefreshUnitSpeed();
            // The agent is re-enabled only once the last freeze ends, and no silence holds it.
            if (belongUnit.UnitState[4] <= 0)
                belongUnit.agent.enabled = true;
        }
        belongUnit.RefreshMaterial(belongUnit.UnitType);
    }
}
