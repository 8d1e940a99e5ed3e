using System;
using System.Collections.Generic;
using UnityEngine;
public class FightTools 
{
    /// <summary>
    /// Percent values are fractions, e.g. 0.2 of 500 max HP gives 100. The cast truncates toward
    /// zero. Unknown types return 0.
    /// </summary>
    public static int GetDamage(DamageType type, Unit self , Unit target, float value)
    {
        var damage = 0;
        switch (type)
        {
            case DamageType.Fixed:
                damage = (int)value;
                break;
            case DamageType.SelfHpPercent:
                damage = (int)(self.UnitProperty.curHp * value);
                break;
            case DamageType.TargetHpPercent:
                damage =  (int)(target.UnitProperty.curHp * value);
                break;
            case DamageType.SelfMaxHpPercent:
                damage =  (int)(self.UnitProperty.maxHp * value);
                break;
            case DamageType.TargetMaxHpPercent:
                damage =  (int)(target.UnitProperty.maxHp * value);
                break;
        }

        return damage;
    }
    /// <summary>
    /// Distance is measured on the XZ plane against PosV2. Units flagged HideSelected are never
    /// picked. Returns null when nothing is within dis.
    /// </summary>
    public static Unit FindCurrentTarget(UnitType UnitType,Vector3 pos ,float dis = 100000000, List<Unit> ignoreUnis = null)
    {
        List<Unit> units = RoomDataManager.Ins.GetAtkTargetUnitList(UnitType);
        if (ignoreUnis != null && ignoreUnis.Count > 0)
        {
            int ignoreUnisCount = ignoreUnis.Count;
            for (int i = 0; i < ignoreUnisCount; i++)
            {
                Unit ignoreUnit = ignoreUnis[i];
                if (units.Contains(ignoreUnit))
                {
                    // Removes from the list returned by RoomDataManager itself, which changes it
                    // if that list is shared.
                    units.Remove(ignoreUnit);
                }
            }
        }

        Unit  result = null;
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].UnitProperty.HideSelected)
            {
                continue;
            }
            float temp = Vector2.Distance(new Vector2(pos.x, pos.z), units[i].PosV2);
            if (temp < dis)
            {
                dis = temp;
                result = units[i];
            }
        }
        
        return result;
    }


    /// <summary>
    /// Squared distance with height ignored. Compare it against squared ranges, e.g. a range of 3
    /// becomes 9.
    /// </summary>
    public static float GetSqrt(Vector3 a, Vector3 b)
    {
        a.y = 0.0f;
        b.y = 0.0f;
        return Vector3.SqrMagnitude(a - b);
    }
}
