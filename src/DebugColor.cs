/// <summary>
/// 输出颜色
/// </summary>
public enum DebugColor
{
    /// <summary>
    /// 归0
    /// </summary>
    Null = 0,
    /// <summary>
    /// 红色
    /// </summary>
    Red = 1,
    /// <summary>
    /// 白色
    /// </summary>
    White = 2,
    /// <summary>
    /// 蓝色
    /// </summary>
    Blue = 3,
    /// <summary>
    /// 绿色
    /// </summary>
    Green = 4,
    /// <summary>
    /// 黄色
    /// </summary>
    Yellow = 5,
    /// <summary>
    /// 青色
    /// </summary>
    Cyan = 6,
    /// <summary>
    /// 灰色
    /// </summary>
    Gray = 7,
    /// <summary>
    /// 紫色
    /// </summary>
    Purple = 8,
    /// <summary>
    /// 紫red
    /// </summary>
    Custom_PurplePlus = 9,
    /// <summary>
    /// 橙色
    /// </summary>
    Orange = 10
}
