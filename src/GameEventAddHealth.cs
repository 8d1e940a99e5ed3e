/// <summary>
/// On each battle-to-stage transition adds 0.1 health to the saved fight data.
/// </summary>
public class GameEventAddHealth : BaseGameEvent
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

    public override void OnBattleToStage()
    {
        base.OnBattleToStage();
        // Runs on every such transition, so the gain adds up across stages.
        BasePrefData<FightData>.Instance.AddHealth(0.1f);
    }
    public override void Trigger()
    {
        base.Trigger();
    }

}
