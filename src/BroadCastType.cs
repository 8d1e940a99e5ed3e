/// <summary>
/// Names the broadcast keys that tell UI panels to reload their data, covering currencies, chat,
/// mail, heroes, shop, tasks, events, passes and main-screen red dots. Each member takes its
/// position as its value, starting at zero, so inserting or reordering members renumbers everything
/// after them, and any integer held for a key would then name a different one. Numbered variants
/// such as UIRefreshCommonCurrency2 to 4 and UIRefreshBattleResult2 are separate keys, not aliases.
/// The red-dot block closes the list, so keeping new red-dot keys at its end leaves their sequence
/// intact.
/// </summary>
public enum BroadCastType
{
    //刷新所有按钮
    UIRefreshButton,

    //刷新玩家金钱
    RefreshPlayerMoney,

    //刷新玩家信息
    UIRefreshPlayerInfo,

    //刷新战斗结算界面
    UIRefreshBattleResult,

    //刷新战斗结算界面2
    UIRefreshBattleResult2,

    //刷新主界面UI玩家信息
    UIRefreshPlayerMainInfo,

    //刷新主界面UI数据信息
    UIRefreshMainDataInfo,

    //刷新所有聊天数据
    UIRefreshChatInfo,

    //刷新邮箱数据
    UIRefreshMailInfo,

    //刷新邮箱详细信息
    UIRefreshMailDetailInfo,

    //刷新角色信息
    UIRefreshHeroInfo,

    //刷新角色匹配信息
    UIRefreshHeroMatchInfo2,

    //根据道具id刷新道具信息
    UIRefreshItemInfoByItemId,

    //刷新技能信息
    UIRefreshSkillInfo,

    //刷新组队信息
    UIRefreshTeamFriendInfo,

    //刷新组队道具信息
    UIRefreshTeamItemInfo,

    //刷新玩家名称信息
    UIRefreshPlayerNameInfo,

    //刷新过渡遮罩Alpha信息
    UIRefreshTransMaskAlpha,

    //刷新商店道具信息
    UIRefreshShopItems,

    //刷新角色升级信息
    UIRefreshPlayerLevelUp,

    //刷新角色升级界面数据信息
    UIRefreshBestToBuyModelData,

    //刷新角色升级图纸拼图信息
    UIRefreshCombineData,

    //刷新角色模型组件信息
    UIRefreshModelsData,

    //刷新物品选中信息
    UIRefreshHeroSelect,

    //刷新红点危险提示
    UIRefreshRedDot,

    //刷新免费提示
    UIRefreshRedFree,

    //刷新玩家排行榜数据
    UIRefreshPlayerRankData,

    //刷新战斗记录信息
    UIRefreshBattleRecords,

    //刷新权限信息
    UIRefreshRights,

    //刷新通用货币
    UIRefreshCommonCurrency,

    //刷新通用货币2
    UIRefreshCommonCurrency2,

    //刷新通用货币3
    UIRefreshCommonCurrency3,

    //刷新通用货币4
    UIRefreshCommonCurrency4,

    //刷新抽奖货币
    UIRefreshLotteryCurrency,

    //刷新通用角色
    UIRefreshCommonHero,

    //刷新通用角色携带武器
    UIRefreshCommonHeroArms,

    //刷新通用角色颜色
    UIRefreshCommonHeroColor,

    //刷新商店时间
    UIRefreshShopTime,

    //刷新商店数据
    UIRefreshShopData,

    //刷新英雄详细界面RefreshData
    UIRefreshHeroDetailInfo,

    //刷新表情界面RefreshData
    UIRefreshExpressionInfo,

    //刷新私聊数据RefreshData
    UIRefreshPrivateChatInfo,

    //刷新私聊好友数据RefreshData
    UIRefreshPrivateFriendInfo,

    //刷新关系数据RefreshData
    UIRefreshRelationsInfo,

    /// <summary>
    /// A separate key one above UIRefreshRelationsInfo; the two are distinct values and are not
    /// interchangeable when a listener is registered or a broadcast is sent.
    /// </summary>
    UIRefreshRelationsInfo2,

    //刷新分享数据RefreshData
    UIRefreshShareInfo,

    // 刷新动态任务
    UIRefreshTaskList,

    // 刷新符文信息列表
    UIRefreshRuneList,

    // 刷新8日活动
    UIRefreshEvent8Day,

    // 刷新活动奖励内容
    UIRefreshEventLevelReward,

    // 刷新通行证数据
    UIRefreshBattlePass,

    // 刷新周常数据
    UIRefreshWeekTaskDetailList,

    // 刷新Vip
    UIRefreshVipTaskList,

    // 刷新本地化文本
    UIRefreshLocalText,

    // 刷新下次赛季
    UIRefreshSetMainSeasonData,

    // 刷新下次书架
    UIRefreshSetMainBookKeyData,

    // 刷新主界面的每日任务信息
    UIRefreshSetMainTaskData,

    // 刷新每日福利
    UIRefreshSetMainDayGiftData,

    // 刷新主界面角色信息
    UIRefreshSetMainHeroModelData,

    /*******************主界面红点刷新顺序***********************/

    // 社交红点
    UIRefreshSetRedTogRelation,

    // 聊天红点
    UIRefreshSetRedTogChat,

    // 签到红点
    UIRefreshSetRedTogSignIn,

    // 活动红点
    UIRefreshSetRedTogEvent,

    // 邮件红点
    UIRefreshSetRedTogMail,

    // 公告红点
    UIRefreshSetRedTogNotice,

    // 任务红点
    UIRefreshSetRedTogQuest,

    // 分享红点
    UIRefreshSetRedTogShare
}
