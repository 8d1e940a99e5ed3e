using UnityEngine;

public class Buff_Push : BuffBase
{
    private Vector3 dir;
    public Buff_Push(Unit u, BuffData _buffData) : base(u, _buffData)
    {

    }

    public override void BuffStart()
    {
        if (buffData.attackGo != null)
        {
            var pos = buffData.attackGo.transform.position;
            // Flattened to the unit's height so that the push stays horizontal.
            pos.y = belongUnit.transform.position.y;
            dir = (belongUnit.transform.position - pos).normalized;
        }
        else if (buffData.fromUnit != null)
        {
            dir = (belongUnit.transform.position - buffData.fromUnit.transform.position).normalized;
        }
        belongUnit.UnitState[0]++;
    }

    public override void BuffAction()
    {
        // Moves by buffMainValue per second, scaled by deltaTime, and does not use the navmesh
        // agent.
        belongUnit.transform.position += dir * buffData.buffMainValue * Time.deltaTime;
    }

    public override void BuffEnd()
    {
        base.BuffEnd();
        belongUnit.UnitState[0]--;
    }
}
