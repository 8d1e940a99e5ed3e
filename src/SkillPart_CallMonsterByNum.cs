using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// When it starts, places count summoned units evenly on a circle around the effect, scaled by
/// skillRate.
/// </summary>
public class SkillPart_CallMonsterByNum : SkillPartBase
{
    public string callFxName;

    private int _monsterId;
    private int _count;
    private float _radius;
    private float _skillRate = 1;
    public SkillPart_CallMonsterByNum(SkillGroupBase _belongGroup, SkillPartConditionBase condition, int monsterId, float radius, int count, float skillRate)
        : base(_belongGroup, condition)
    {
        _monsterId = monsterId;
        _count = count;
        _radius = radius;
        _skillRate = skillRate;
    }

    public override void Action()
    {
    }

    private void Spawn(Vector3 pos, Quaternion qua)
    {
        if (!string.IsNullOrWhiteSpace(callFxName))
        {
            GamePool.Ins.GetGO(callFxName, true, GamePool.PoolType.Prefab).transform.position = pos;
        }
        var rate = 1f;
        Dictionary<UnitAdvancePropertyType, float> advancePropertys = new Dictionary<UnitAdvancePropertyType, float>();
        var lv = tv.CurLv;
        if (tv.BelongUnit != null)
        {
            rate = tv.BelongUnit.UnitProperty.rate;
            advancePropertys = tv.BelongUnit.UnitProperty.advancePropertys;
            lv = tv.BelongUnit.FightUnit.Level;
        }
        rate *= _skillRate;
        if (lv == 0)
        {
            lv = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(_monsterId).InitialLevel;
        }
        // Raised by 0.1 so units do not spawn inside the ground.
        CommonFunction.SummonSpawnUnit(UnitType.Player, _monsterId, 1, lv, pos + Vector3.up * 0.1f, -90, true, rate, advancePropertys);
    }

    public override void Start()
    {
        if (tv.FxGo != null)
        {
            var center = tv.FxGo.transform.position;
            // For example, count 4 gives 90 degrees between units.
            float angle = 360f / _count;
            for (int i = 0; i < _count; i++)
            {
                Spawn(center + Quaternion.Euler(0, angle * i, 0) * Vector3.forward * _radius, Quaternion.Euler(0, 90, 0));
            }
        }
    }
}
