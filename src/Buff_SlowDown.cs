/*
 * Slows the owning unit: the start raises its Freeze counter and refreshes speed, each frame
 * reapplies the slow tint, and the end lowers the counter, refreshes speed again and restores
 * white.
 */
using UnityEngine;

/// <summary>
/// 减速不再影响攻速
/// 移速、技能速度受影响
/// </summary>
public class Buff_SlowDown : BuffBase
{
    public Buff_SlowDown(Unit u, BuffData _buffData) : base(u, _buffData)
    {
    }

    public override void BuffStart()
    {
        belongUnit.UnitState[(int)MDUnitState.Freeze]++;
        // The applied slow is the largest main value among buffs of this type, not this buff's own
        // value.
        belongUnit.SpeedDownValue = belongUnit.buffSystem.GetTypeListMaxMainValue(buffData.buffType);

        belongUnit.RefreshUnitSpeed();
    }

    public override void BuffAction()
    {
        belongUnit.SetMaterialColor(SkinColor.SlowDown);
    }

    public override void BuffEnd()
    {
        base.BuffEnd();
        belongUnit.UnitState[(int)MDUnitState.Freeze]--;

        belongUnit.SpeedDownValue = belongUnit.buffSystem.GetTypeListMaxMainValue(buffData.buffType);
        belongUnit.RefreshUnitSpeed();
        belongUnit.SetMaterialColor(Color.white);
    }
}
