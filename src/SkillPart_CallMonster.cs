using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// For lifeTime seconds, calls a summoned unit every interval at random points within range of the
/// effect's position.
/// </summary>
public class SkillPart_CallMonster : SkillPartBase
{
    private float _range;
    private float _interval;
    private int _monsterId;
    private float _lifeTime;
    private float _time;
    private float _spawnTime;
    private Vector3 centerPoint;

    public SkillPart_CallMonster(SkillGroupBase _belongGroup, SkillPartConditionBase condition, int monsterId, float lifeTime, float interval, float range)
        : base(_belongGroup, condition)
    {
        _range = range;
        _interval = interval;
        _monsterId = monsterId;
        _lifeTime = lifeTime;
    }

    public override void Action()
    {
        // _time only grows, so the check below never passes. Only the lifetime check stops the
        // summoning.
        _time += UnityEngine.Time.deltaTime;
        if (_time >= _lifeTime)
        {
            End();
            tv.Notify.broadcast(1);
            return;
        }

        if (_time <= 0)
            return;

        _spawnTime += Time.deltaTime;
        if (_spawnTime >= _interval)
        {
            Spawn();
            // Subtracting keeps the leftover time, so the spawn rhythm does not drift with frame
            // time.
            _spawnTime -= _interval;
        }
    }
    private void Spawn()
    {
        var tmp2 = UnityEngine.Random.insideUnitCircle;
        var dir = new Vector3(tmp2.x, 0, tmp2.y);

        var fxGo = GamePool.Ins.GetGO(tv.skillConfigData.SkillCastObjName, true, GamePool.PoolType.Prefab);
        // A point in a random disc around the center, pulled inside the map bounds and put on the
        // ground.
        var targetPos = MapBoundManager.Ins.mapBounds.ClosestPoint(centerPoint + dir * _range);
        targetPos.y = 0;
        fxGo.transform.position = targetPos;
        fxGo.transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0);

        // The marker effect is returned to the pool after 2 s. The unit appears 0.3 s after the
        // marker.
        TimerSystem.Inst.AddTimer(2000, () =>
        {
            GamePool.Ins.RecycleGO(fxGo.name, fxGo.transform, false);
        });

        TimerSystem.Inst.AddTimer(300, () =>
        {
            // Skipped if the battle has stopped during the delay.
            if (GameMode_Base.Ins.battleState == BattleState.Running)
            {
                var rate = 1f;
                Dictionary<UnitAdvancePropertyType, float> advancePropertys = new Dictionary<UnitAdvancePropertyType, float>();
                var lv = tv.CurLv;
                if (tv.BelongUnit != null)
                {
                    rate = tv.BelongUnit.UnitProperty.rate;
                    advancePropertys = tv.BelongUnit.UnitProperty.advancePropertys;
                    lv = tv.BelongUnit.FightUnit.Level;
                }
                // Level 0 falls back to the monster's initial level in the table.
                if (lv == 0)
                {
                    lv = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(_monsterId).InitialLevel;
                }
                CommonFunction.SummonSpawnUnit(UnitType.Player, _monsterId, 1, lv, targetPos, -90, true, rate, advancePropertys);

            }
        });
    }

    public override void Start()
    {
        if (tv.FxGo != null)
        {
            centerPoint = tv.FxGo.transform.position;
        }
    }
}
