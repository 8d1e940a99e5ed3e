/*
 * Each frame moves the owning unit toward the buff's attack object at buffMainValue units per
 * second. It takes one step while FightTools.GetSqrt of the two positions exceeds the step length,
 * and otherwise snaps onto the center. While the attack object is inactive, the last recorded
 * center is used, and the unit's Boss counter stays raised for the buff's lifetime.
 */
using UnityEngine;

public class Buff_Tornado : BuffBase
{
    private Vector3 _dir;

    private Vector3 _velocity;
    private Vector3 _centerPos;

    public Buff_Tornado(Unit u, BuffData _buffData) : base(u, _buffData)
    {
    }

    public override void BuffStart()
    {
        belongUnit.UnitState[(int)MDUnitState.Boss]++;
    }

    public override void BuffAction()
    {
        if (buffData.attackGo.activeSelf)
        {
            _centerPos = buffData.attackGo.transform.position;
        }

        _dir = (_centerPos - belongUnit.transform.position).normalized;
        _velocity = _dir * buffData.buffMainValue * Time.deltaTime;

        if (FightTools.GetSqrt(_centerPos, belongUnit.transform.position) > buffData.buffMainValue * Time.deltaTime)
        {
            belongUnit.transform.position += _velocity;
        }
        else
        {
            belongUnit.transform.position = _centerPos;
        }
    }

    public override void BuffEnd()
    {
        base.BuffEnd();
        belongUnit.UnitState[(int)MDUnitState.Boss]--;
    }
}
