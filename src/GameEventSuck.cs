using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets the suck property on matching units as a fraction: Value1 = 15 gives 0.15.
/// </summary>
public class GameEventSuck : BaseGameEvent
{
    public override void OnEnter()
    {
        base.OnEnter();
        List<FightUnit> units = GetUnits((MonsterType)data.Target);
        for (int i = 0; i < units.Count; i++)
        {
            // Only units present at OnEnter are affected, and OnExit does not undo it.
            units[i].SetAdvancePropertyValue(UnitAdvancePropertyType.Suck, data.Value1 * 0.01f);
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
