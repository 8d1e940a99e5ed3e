using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Sets attack distance on matching units to the raw Value1; OnExit does not undo it.
/// </summary>
public class GameEventAddAttackDistance : BaseGameEvent
{
    public override void OnEnter()
    {
        base.OnEnter();

        List<FightUnit> units = GetUnits((MonsterType)data.Target);
        for (int i = 0; i < units.Count; i++)
        {
            // Only units present at OnEnter are affected; units added later are not.
            units[i].SetAdvancePropertyValue(UnitAdvancePropertyType.AttackDistance, data.Value1);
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
