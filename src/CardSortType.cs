/// <summary>
/// Card list sort keys: by level (0) or by quality (1).
/// </summary>
public enum CardSortType
{
    //按等级排序
    Level = 0,
    //按稀有度排序
    Quality = 1
}
