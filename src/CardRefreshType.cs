// 刷新卡牌类型
public enum CardRefreshType
{
    // 普通刷新
    Normal,
    // 强化刷新
    Advanced,
    // 超级刷新
    Super
}
