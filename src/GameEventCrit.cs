using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets crit on matching units as a fraction: Value1 = 10 gives 0.1.
/// </summary>
public class GameEventCrit : BaseGameEvent
{

    public override void OnEnter()
    {
        base.OnEnter();
        List<FightUnit> units = GetUnits((MonsterType)data.Target);
        for (int i = 0; i < units.Count; i++)
        {
            // Only units present at OnEnter are affected, and OnExit does not undo it.
            units[i].SetAdvancePropertyValue(UnitAdvancePropertyType.Crit, data.Value1 * 0.01f);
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
}
