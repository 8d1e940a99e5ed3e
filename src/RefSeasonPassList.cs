using UnityEngine;

public class RefSeasonPassList : BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>
{
    protected override string AssetPath
    {
        get
        {
            return "SeasonPass";
        }
    }

    public SeasonPassData Get(int ID)
    {
        int count = refList.Count;
        for (int index1 = 0; index1 < count; ++index1)
        {
            if (refList[index1].ID == ID)
            {
                return refList[index1];
            }
        }
        return null;
    }

    /// <summary>
    /// Number of pages of five tiers, leaving out one row: 21 rows give ceil(20/5) = 4.
    /// </summary>
    public int Part { get; private set; }
    protected override void OnLoaded()
    {
        base.OnLoaded();
        Part = Mathf.CeilToInt((refList.Count - 1) / 5f);
    }
}
