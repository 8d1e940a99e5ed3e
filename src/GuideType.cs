/// <summary>
/// 引导类型
/// </summary>
public enum GuideType
{
    /// <summary>
    /// 啥也不是，什么也不引导
    /// </summary>
    None = 0,
    /// <summary>
    /// 引导按钮
    /// </summary>
    GuideButton = 1,
    /// <summary>
    /// 泡泡聊天
    /// </summary>
    GuidePaoPaoTalk = 2,
    /// <summary>
    /// 剧情对白
    /// </summary>
    GuidePlot = 3,
    /// <summary>
    /// 点击地图界面格子
    /// </summary>
    GuideGridClick = 4,
    /// <summary>
    /// 剧情脚本（通过分支条件判定，走各种顺序触发的引导
    /// </summary>
    GuideScript = 5

}
