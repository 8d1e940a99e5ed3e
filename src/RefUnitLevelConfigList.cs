using System;

[Serializable]
public class UnitLevelConfigData
{
    public int Level;
    public float HpPercent;
    public float AttackPercent;
}

public class RefUnitLevelConfigList : BaseRefDataSingleton<RefUnitLevelConfigList, UnitLevelConfigData>
{
    protected override string AssetPath
    {
        get { return "UnitLevelConfig"; }
    }

    /// <summary>
    /// Returns the first row for this unit level, or null.
    /// </summary>
    public UnitLevelConfigData Get(int Level)
    {
        int count = refList.Count;
        for (int i = 0; i < count; i++)
        {
            if(refList[i].Level == Level)
                return refList[i];
        }
        return null;
    }
}
