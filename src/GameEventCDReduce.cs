using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lowers the CD property by a fraction: Value1 = 25 gives -0.25.
/// </summary>
public class GameEventCDReduce : BaseGameEvent
{
    public override void OnEnter()
    {
        base.OnEnter();
        List<FightUnit> units = GetUnits((MonsterType)data.Target);
        for (int i = 0; i < units.Count; i++)
        {
            // The minus sign makes this a reduction; only units present at OnEnter are affected.
            units[i].SetAdvancePropertyValue(UnitAdvancePropertyType.CD, -data.Value1 * 0.01f);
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
