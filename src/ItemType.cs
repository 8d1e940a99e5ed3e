/// <summary>
/// A value of DailyShopConfigData.ItemType as the item window reads it: the common item (gold) of
/// DailyShopConfigType.CommonItem shows the fixed icon "atlas|sprite" of FixedIcon.
/// </summary>
public enum ItemType
{
    Chest = 0
}
