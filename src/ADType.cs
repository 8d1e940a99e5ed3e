/// <summary>
/// 广告类型：
/// Ads -> 广告  Combat -> 战斗  Endless -> 永恒塔战  Common -> 通用  Shop -> 商店 Event -> 事件
/// </summary>
public enum ADType
{
    /// <summary>
    /// Every rewarded-ad placement, grouped by where it shows: combat, endless tower, common, shop,
    /// quest and others. Values are implicit and run in order from NULL at 0, so Ads_Endless_Double
    /// comes last at 22.
    /// </summary>
    NULL,

    // 战斗中广告_开局发放一种战技技能5次
    Ads_Combat_StartingAbility,

    // 战斗中广告_替换一种指定类型的战技技能
    Ads_Combat_SwitchAbility,

    // 战斗中广告_双倍属性
    Ads_Combat_DoubleStats,

    // 战斗中广告_复活金额获取资源（开启复活）
    Ads_Combat_Revive,

    // 永恒战广告_开局发放一种永恒技能5次
    Ads_Endless_StartingAbility,

    // 永恒战广告_双倍属性
    Ads_Endless_DoubleStats,

    // 永恒战广告_复活金额获取资源
    Ads_Endless_Revive,
    /// <summary>
    /// Inserting a placement anywhere but the end shifts the number of every member after it; this
    /// one would move from 8 to 9.
    /// </summary>
    Ads_Combat_FortuneWheel,

    // 广告-回复体力
    Ads_Common_Energy,
    Ads_Common_StageReward,

    // 广告-商店界面-免费钻石
    Ads_Shop_FreeDiamond,

    // 广告-商店界面-免费银宝箱
    Ads_Shop_FreeChestSilver,

    // 广告-商店界面-免费金宝箱
    Ads_Shop_FreeChestGlory,
    Ads_Quest_Double,
    Ads_Extra_Double,
    Ads_Resolve_Double,
    Ads_LevelUp,
    Ads_Talent,
    Ads_TalentRetry,
    Ads_RefreshDaliyShop,
    Ads_GameEvent,

    // 广告_永恒战神恢复
    Ads_Endless_Double,
}
