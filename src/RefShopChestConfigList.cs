public class RefShopChestConfigList : BaseRefDataSingleton<RefShopChestConfigList, ShopChestConfigData>
{
    protected override string AssetPath
    {
        get
        {
            return "ShopChestConfig";
        }
    }

    /// <summary>
    /// Linear scan by ID; null when absent.
    /// </summary>
    public ShopChestConfigData Get(int ID)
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
