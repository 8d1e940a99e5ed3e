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
    MapChest = 2
}
