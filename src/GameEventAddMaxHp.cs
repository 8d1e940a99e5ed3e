using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets max HP on matching units as a fraction: Value1 = 30 gives 0.3.
/// </summary>
public class GameEventAddMaxHp : BaseGameEvent
{
    public override void OnEnter()
    {
        base.OnEnter();
        List<FightUnit> units = GetUnits((MonsterType)data.Target);
        for (int i = 0; i < units.Count; i++)
        {
            // Applies only to units present at OnEnter and is not undone on exit.
            units[i].SetAdvancePropertyValue(UnitAdvancePropertyType.MaxHp, data.Value1 * 0.01f);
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
    public override void OnToStage()
    {
        base.OnToStage();
    }
}
