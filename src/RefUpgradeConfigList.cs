using System;

[Serializable]
public class UpgradeConfigData
{
    public int Id;
    public int Cards2;
    public int Cards3;
    public int Cards4;
    public int Cards5;
    public int Gold2;
    public int Gold3;
    public int Gold4;
    public int Gold5;
    public int EXP2;
    public int EXP3;
    public int EXP4;
    public int EXP5;
}

public class RefUpgradeConfigList : BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>
{
    /// <summary>
    /// Per-quality starting level, index = quality−1. Static and shared, filled in OnLoaded.
    /// </summary>
    private static int[] DefaultLevel = new int[5];
    
    protected override string AssetPath
    {
        get { return "UpgradeConfig"; }
    }

    public UpgradeConfigData Get(int Id)
    {
        int count = refList.Count;
        for (int i = 0; i < count; i++)
        {
            if(refList[i].Id == Id)
                return refList[i];
        }
        return null;
    }

    public static int GetDefaultLv(int quality)
    {
        // quality must be 1–5, otherwise it throws IndexOutOfRangeException.
        return DefaultLevel[quality - 1];
    }

    public int GetCost(int lv, int quality, UpgradeParms parms)
    {
        // The cost to go from lv to lv+1 is on row lv+1. A missing row or a quality outside 2–5
        // gives 0, and any parms other than Cards or Gold returns EXP.
        var upgradeConfigData = Get(lv + 1);
        if (upgradeConfigData != null)
        {
            if (quality == 2)
            {
                if (parms == UpgradeParms.Card)
                {
                    return upgradeConfigData.Cards2;
                }
                if (parms == UpgradeParms.Gold)
                {
                    return upgradeConfigData.Gold2;
                }

                return upgradeConfigData.EXP2;
            }
            if (quality == 3)
            {
                if (parms == UpgradeParms.Card)
                {
                    return upgradeConfigData.Cards3;
                }
                if (parms == UpgradeParms.Gold)
                {
                    return upgradeConfigData.Gold3;
                }

                return upgradeConfigData.EXP3;
            }
            if (quality == 4)
            {
                if (parms == UpgradeParms.Card)
                {
                    return upgradeConfigData.Cards4;
                }
                if (parms == UpgradeParms.Gold)
                {
                    return upgradeConfigData.Gold4;
                }

                return upgradeConfigData.EXP4;
            }
            if (quality == 5)
            {
                if (parms == UpgradeParms.Card)
                {
                    return upgradeConfigData.Cards5;
                }
                if (parms == UpgradeParms.Gold)
                {
                    return upgradeConfigData.Gold5;
                }

                return upgradeConfigData.EXP5;
            }
        }

        return 0;
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();

        // Quality 1 always starts at level 1. Each other quality starts at the row whose card cost
        // equals 1; the last such row in table order wins.
        DefaultLevel[0] = 1;
        foreach (var upgradeConfigData in refList)
        {
            if (upgradeConfigData.Cards2 == 1)
            {
                DefaultLevel[1] = upgradeConfigData.Id;
            }

            if (upgradeConfigData.Cards3 == 1)
            {
                DefaultLevel[2] = upgradeConfigData.Id;
            }

            if (upgradeConfigData.Cards4 == 1)
            {
                DefaultLevel[3] = upgradeConfigData.Id;
            }

            if (upgradeConfigData.Cards5 == 1)
            {
                DefaultLevel[4] = upgradeConfigData.Id;
            }

            // Stops once quality 5 is set, so rows after that no longer change any entry.
            if (DefaultLevel[4] != 0)
                break;
        }
    }
}
