using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets the revive property on matching units as a fraction of Value1.
/// </summary>
public class GameEventRevive : BaseGameEvent
{
    public override void OnEnter()
    {
        base.OnEnter();
        List<FightUnit> units = GetUnits((MonsterType)data.Target);
        for (int i = 0; i < units.Count; i++)
        {
            // Value1 = 50 gives 0.5; OnDie adds nothing beyond the base call.
            units[i].SetAdvancePropertyValue(UnitAdvancePropertyType.Revive, data.Value1 * 0.01f);
        }
    }


    public override void OnExit()
    {
        base.OnExit();
    }

    public override void OnInit(GameEventConfigData data, GameEventManager manager)
    {
        base.OnInit(data, manager);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }


    public override void Trigger()
    {
        base.Trigger();
    }

    public override void OnDie(Unit unit)
    {
        base.OnDie(unit);
    }
}
