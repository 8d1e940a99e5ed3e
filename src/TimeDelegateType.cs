/// <summary>
/// Members are implicit, so their numbers depend on declaration order.
/// </summary>
public enum TimeDelegateType
{
	ChatRefresh,
	UIChatGridPosUpdate,
	UIHintShow,
	UIChangeScenceRefreshPlayInfo,
	UIGuidChangeScenceDelay,
	UIRewardListShowExchange,
	UIRefreshTeamInviteText,
	SetModelShow,
	UISetAnim,
	UIWndRewardAnim,
	ContinuousKillTime,
	DayTaskDeleteTime,
	TaskCountDownTime,
	GuidRandomTips,
	TeamRandomTips,
	RobotRandomTips,
	UIOffLineNotice,
	UIFreeHeroTime,
	UIFreeSkillTime,
	UIFreeFaceTime,
	UINormalTradeTime,
	UISecretTradeTime,
	UIShopTime,
	UIMissingNetWorkNotice,
	ChatPrivateFriendInfoSetRefresh,
	UIShareTime,
	CommonTimeEvent
}
