using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds an attack multiplier for the target type while the event is active: Value1 = 20 gives 1.2.
/// </summary>
public class GameEventAddAttack : BaseGameEvent
{
    protected int rate;

    protected Valuer valuer;

    public override void OnEnter()
    {
        base.OnEnter();
        // Each OnEnter creates a new Valuer, so OnExit removes only the one from the latest
        // OnEnter.
        valuer = new Valuer(data.Target, 1 + rate * .01f);
        GameModel.Instance.MonsterAttackRates.Add(valuer);
    }

    public override void OnExit()
    {
        base.OnExit();
        GameModel.Instance.MonsterAttackRates.Remove(valuer);
    }

    public override void OnInit(GameEventConfigData data, GameEventManager manager)
    {
        base.OnInit(data, manager);
        // rate is set in OnInit, so it must run before OnEnter.
        this.rate = this.data.Value1;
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

public class Valuer
{
    public int type;
    public float Value;

    public Valuer(int type, float val)
    {
        this.type = type;
        this.Value = val;
    }
}
