using System;

[Serializable]
public class UnitQualityConfigData
{
    public int Level;
    public string AIDes;
    public float HpPercent;
    public float AttackPercent;
}

public class RefUnitQualityConfigList : BaseRefDataSingleton<RefUnitQualityConfigList, UnitQualityConfigData>
{
    protected override string AssetPath
    {
        get { return "UnitQualityConfig"; }
    }

    /// <summary>
    /// Returns the first row for this quality level, or null.
    /// </summary>
    public UnitQualityConfigData Get(int Level)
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
