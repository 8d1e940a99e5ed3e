/// <summary>
/// Further values of DailyShopConfigData.ItemType, after those of DailyShopConfigType.
/// </summary>
public enum ItemType
{
    /// <summary>
    /// 宝箱: its icon is "atlas|sprite" in FixedIcon
    /// </summary>
    Chest = 3
}
