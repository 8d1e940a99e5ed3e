// 选择卡牌的类型
public enum SelectCardAdType
{
    // 刷新
    Refresh,
    // 可选
    AllGet
}
