using UnityEngine;

public class Buff_Rage : BuffBase
{
    public Buff_Rage(Unit u, BuffData _buffData) : base(u, _buffData)
    {

    }

    public override void BuffStart()
    {
        belongUnit.UnitState[6]++;
        // The current buff is already in the list, so the strongest active rage sets the speed,
        // not the newest.
        belongUnit.SpeedUpValue = belongUnit.buffSystem.GetTypeListMaxMainValue(buffData.buffType);
        belongUnit.RefreshUnitSpeed();
    }

    public override void BuffAction()
    {
        belongUnit.SetMaterialColor(SkinColor.Rage, null);
    }

    public override void BuffEnd()
    {
        base.BuffEnd();
        belongUnit.UnitState[6]--;
        // This buff was removed in base.BuffEnd, so the max is taken over the remaining rages,
        // giving 0 when none is left.
        belongUnit.SpeedUpValue = belongUnit.buffSystem.GetTypeListMaxMainValue(buffData.buffType);
        belongUnit.RefreshUnitSpeed();
        belongUnit.SetMaterialColor(Color.white, null);
    }
}
