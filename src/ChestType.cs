/// <summary>
/// 宝具类型
/// </summary>
public enum ChestType
{
    /// <summary>
    /// Shop宝箱
    /// </summary>
    ShopChest = 1,
    /// <summary>
    /// 关卡宝箱
    /// </summary>
    MapChest = 2,
    /// <summary>
    /// 普通宝箱, ChestKey_1
    /// </summary>
    ItemChest = 1,
    /// <summary>
    /// 史诗宝箱
    /// </summary>
    CardChest = 2
}
