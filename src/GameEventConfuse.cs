using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Confuses every enemy each time Trigger runs; entering the event does nothing.
/// </summary>
public class GameEventConfuse : BaseGameEvent
{
    public override void OnEnter()
    {
        base.OnEnter();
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
        // Always hits enemies; data.Target is not used.
        List<Unit> units = RoomDataManager.Ins.GetSameTypeUnitList(UnitType.Enemy);

        for (int i = 0; i < units.Count; i++)
        {
            units[i].HandleConfuse(data.Value1);
        }
    }
}
