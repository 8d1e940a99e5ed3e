/// <summary>
/// Report keys covering the ad lifecycle, startup and tutorial milestones, player and combat
/// levels, equipment counts by rarity, pass purchase and level, quest completions, currency
/// holdings, currency exchange, player attributes and level progress. Values are explicit and
/// contiguous from 1 to 22, with NULL at 0, so a new key takes 23 onward and leaves existing
/// numbers alone. Ad keys are spread across the range: Ads_All_AdsLoaded at 1, Ads_All_Finish at 2,
/// Ads_Play at 18, Ads_Finish at 19 and Ads_TypeCount at 22. Ads_All_Finish and Ads_Finish are
/// distinct values and cannot stand in for each other.
/// </summary>
public enum ReportType
{
    /// <summary>
    /// 啥也不是
    /// </summary>
    NULL = 0,

    /// <summary>
    /// 广告加载完毕
    /// </summary>
    Ads_All_AdsLoaded = 1,

    /// <summary>
    /// 广告播放完毕
    /// </summary>
    Ads_All_Finish = 2,

    /// <summary>
    /// 进入主场景
    /// </summary>
    Init_Game = 3,

    /// <summary>
    /// 加载战斗
    /// </summary>
    Init_Combat = 4,

    /// <summary>
    /// 完成新手引导
    /// </summary>
    Init_TutorialFinish = 5,

    /// <summary>
    /// 玩家等级
    /// </summary>
    Data_PlayerLevel = 6,

    /// <summary>
    /// 战斗等级
    /// </summary>
    Data_CombatLevel = 7,

    /// <summary>
    /// 绿色武器数量
    /// </summary>
    Equip_Uncommon_Count = 8,

    /// <summary>
    /// 紫色武器数量
    /// </summary>
    Equip_Epic_Count = 9,

    /// <summary>
    /// 金色武器数量
    /// </summary>
    Equip_Legendary_Count = 10,

    /// <summary>
    /// 通行证付费
    /// </summary>
    Pass_Purchase = 11,

    /// <summary>
    /// 通行证等级
    /// </summary>
    Pass_Level = 12,

    /// <summary>
    /// 完成每日任务的次数
    /// </summary>
    Quest_FinishCount = 13,

    /// <summary>
    /// 拥有金币
    /// </summary>
    Currency_Gold = 14,

    /// <summary>
    /// 拥有钻石
    /// </summary>
    Currency_Diamond = 15,

    /// <summary>
    /// 钻石转金币
    /// </summary>
    Shop_DiamondToGold = 16,

    /// <summary>
    /// 玩家属性
    /// </summary>
    Data_PlayerAttr = 17,

    /// <summary>
    /// 广告播放
    /// </summary>
    Ads_Play = 18,

    /// <summary>
    /// 广告完成
    /// </summary>
    Ads_Finish = 19,

    /// <summary>
    /// 剧情地图完成关卡，写关卡ID
    /// </summary>
    Data_LevelCompleted = 20,

    /// <summary>
    /// 永恒关卡，写进入的层数
    /// </summary>
    Data_EndLessLevel = 21,

    /// <summary>
    /// 广告类型次数记录
    /// </summary>
    Ads_TypeCount = 22
}
