public class RefRewardList : BaseRefDataSingleton<RefRewardList, RewardData>
{
    protected override string AssetPath
    {
        get
        {
            return "Reward";
        }
    }

    /// <summary>
    /// Linear scan; returns null for an unknown id.
    /// </summary>
    public RewardData Get(int ID)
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
}
