using UnityEngine;

public class Buff_Invincible : BuffBase
{
    public Buff_Invincible(Unit u, BuffData _buffData) : base(u, _buffData)
    {

    }

    public override void BuffStart()
    {
        // Counts invincibility. While UnitState[5] > 0, BuffSystem.Add rejects slow, freeze, push
        // and silence.
        belongUnit.UnitState[5]++;
    }

    public override void BuffAction()
    {
    }

    public override void BuffEnd()
    {
        base.BuffEnd();
        belongUnit.UnitState[5]--;
    }
}
