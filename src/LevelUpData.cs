using UnityEngine;
using System;

/// <summary>
/// One player level row: experience to the next level and its rewards.
/// </summary>
[Serializable]
public class LevelUpData 
{
    public int Id;
    public int LvlUpExp;
    public int RewardDiamond;
    public string RewardIds;
}

public class RefLevelUpList : BaseRefDataSingleton<RefLevelUpList, LevelUpData>
{


    protected override string AssetPath
    {
        get { return "LevelUp"; }
    }

    public LevelUpData Get(int Id)
    {
        var _refCount = refList.Count;
        for (int i = 0; i < _refCount; i++)
        {
            if (refList[i].Id == Id)
            {
                return refList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Row for the level after the given one, or null past the last row.
    /// </summary>
    public LevelUpData GetNextLevelUpData(int level)
    {
        return refList.Find((LevelUpData o) =>
        {
            return o.Id == (level + 1);
        });
    }




}
