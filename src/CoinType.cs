/// <summary>
/// 货币类型
/// </summary>
public enum CoinType
{
    /// <summary>
    /// 金币
    /// </summary>
    Gold = 1,
    /// <summary>
    /// 钻石
    /// </summary>
    Diamond = 2
}
