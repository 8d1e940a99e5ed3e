using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 状态系统
/// </summary>
public class BuffSystem
{
    protected Unit curUnit;
    private List<BuffBase> buffList = new List<BuffBase>();
    /// <summary>
    /// Index by type for max-value and type lookups. It must stay in step with buffList, so Add and
    /// Remove update both.
    /// </summary>
    private Dictionary<BuffType, List<BuffBase>> buffDict = new Dictionary<BuffType, List<BuffBase>>();
    public BuffSystem(Unit u)
    {
        curUnit = u;
    }

    public void Update()
    {
        // Count is re-read every step because a buff ending during this loop removes itself. The
        // entry after it shifts down and is skipped until the next frame.
        for (int i = 0; i < buffList.Count; i++)
        {
            buffList[i].BuffUpdate();
        }
    }

    public void Add(BuffBase b)
    {
        buffList.Add(b);
        if(buffDict.ContainsKey(b.buffData.buffType)) buffDict[b.buffData.buffType].Add(b);
        else buffDict.Add(b.buffData.buffType,new List<BuffBase>{ b});
    }

    public void Add(List<BuffBase> b)
    {
        // No buffs are applied once the battle is over.
        if (GameMode_Base.Ins.battleState == BattleState.Over)
            return;
        for (int i = 0; i < b.Count; i++)
        {
            // Units in state 3 or with invincibility (5) ignore slow, freeze, push and silence.
            // Frozen units (2) ignore silence.
            if (curUnit.UnitState[3] > 0
                || curUnit.UnitState[5] > 0)
            {
                if (b[i].buffData.buffType == BuffType.SlowDown
                    || b[i].buffData.buffType == BuffType.Freeze
                    || b[i].buffData.buffType == BuffType.Push
                    || b[i].buffData.buffType == BuffType.Numbness)
                {
                    continue;
                }
            }
            if(curUnit.UnitState[2]>0)
            {
                if(b[i].buffData.buffType == BuffType.Numbness)
                    continue;
            }
            Add(b[i]);
        }
    }
    public void Remove(BuffBase b)
    {
        buffList.Remove(b);
        if (buffDict.ContainsKey(b.buffData.buffType) && buffDict[b.buffData.buffType].Contains(b))
            buffDict[b.buffData.buffType].Remove(b);
    }

    public void EndAll()
    {
        // Runs in reverse because each BuffEnd removes its own entry. The bounds check covers a
        // single end that removes more than one entry.
        for (int i = buffList.Count - 1; i >= 0; i--)
        {
            if (i < buffList.Count)
                buffList[i].BuffEnd();
        }
    }

    public List<BuffBase> GetTypeList(BuffType buffType)
    {
        if (buffDict.ContainsKey(buffType))
            return buffDict[buffType];
        // Returns null, not an empty list, when no buff of this type has ever been added.
        return null;
    }

    //获取状态List里MainValue最大的那个值
    public float GetTypeListMaxMainValue(BuffType buffType)
    {
        // Starts at 0, so negative values are ignored and the result is never below 0.
        float maxSpeed = 0;
        if (buffDict.ContainsKey(buffType))
        {
            for (int i = 0; i < buffDict[buffType].Count; i++)
            {
                if (maxSpeed < buffDict[buffType][i].buffData.buffMainValue)
                    maxSpeed = buffDict[buffType][i].buffData.buffMainValue;
            }
        }
        return maxSpeed;
    }
}
