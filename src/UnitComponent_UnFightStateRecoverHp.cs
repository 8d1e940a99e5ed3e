/*
 * Heals a unit after a stretch out of combat. ComponentUpdate counts seconds, and after 5 it
 * starts skill 105 once. The constructor registers a FightState notification; when a Fight state
 * arrives it resets the clock, breaks that skill if it is still running and re-arms it.
 */
using UnityEngine;

public class UnitComponent_UnFightStateRecoverHp : UnitComponentBase
{
    public const int ID = 5;

    float _unFightClock;

    public FightState FightState { get; private set; }
    private bool _hasUseSkill = false;

    Unit _unit;
    
    public UnitComponent_UnFightStateRecoverHp(Unit unit):base(unit)
    {
        this._unit = unit;
        unit.Notify.add<FightState>(100, ChangeFightState);
    }

    void ChangeFightState(FightState state)
    {
        // Other states are ignored; the switch to UnFight happens only in ComponentUpdate.
        if(state == FightState.Fight)
        {
            FightState = state;
            _unFightClock = 0;
            RemoveRecoverSkill();
            _hasUseSkill = false;
        }
    }

    public override float ComponentOnDeath()
    {
        return 0f;
    }

    public override void ComponentOnHit(int _damage, Unit fromU)
    {

    }

    public override void ComponentStart()
    {

    }

    public override void ComponentUpdate()
    {
        //时间累加，5秒后进入脱战回复状态
        _unFightClock += Time.deltaTime;
        // The clock keeps running after the skill fires, and _hasUseSkill holds it to one use
        // until the next Fight notification. At 50 frames per second, 5 seconds is 250 frames.
        if(!_hasUseSkill && _unFightClock >= 5)
        {
            FightState = FightState.UnFight;
            UseRecoverSkill();
            _hasUseSkill = true;
        }
    }

    void UseRecoverSkill()
    {
        _unit.SkillComponent.UseSkill(105, _unit, Vector3.zero);
    }

    void RemoveRecoverSkill()
    {
        var entity = _unit.SkillComponent.GetRunningEntity(105);
        if(entity != null)
        {
            Debug.LogError("111");
            entity.EneityBreak();
        }
    }
}
