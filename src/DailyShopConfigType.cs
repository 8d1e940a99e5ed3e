/// <summary>
/// Values of DailyShopConfigData.ItemType, the kind of a daily shop offer; ItemType.Chest is the
/// chest offer.
/// </summary>
public enum DailyShopConfigType
{
    /// <summary>
    /// 金币
    /// </summary>
    CommonItem = 0,
    /// <summary>
    /// 稀有或史诗卡牌 x5
    /// </summary>
    EntryItem = 1,
    /// <summary>
    /// 史诗或传说卡牌 x1
    /// </summary>
    EpicItem = 2
}
