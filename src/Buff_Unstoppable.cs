/*
 * Keeps the owning unit's Uninterruptible counter raised from buff start to buff end; nothing
 * happens per frame.
 */
using UnityEngine;

public class Buff_Unstoppable : BuffBase
{
    public Buff_Unstoppable(Unit u, BuffData _buffData) : base(u, _buffData)
    {
    }

    public override void BuffStart()
    {
        belongUnit.UnitState[(int)MDUnitState.Uninterruptible]++;
    }

    public override void BuffAction()
    {
    }

    public override void BuffEnd()
    {
        base.BuffEnd();
        belongUnit.UnitState[(int)MDUnitState.Uninterruptible]--;
    }
}
