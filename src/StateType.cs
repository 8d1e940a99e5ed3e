/// <summary>
/// Map role states start at 11, so 5 to 10 have no member.
/// </summary>
public enum StateType
{
	None,
	PaoPaoTalkStateNone,
	PaoPaoTalkStateAppear,
	PaoPaoTalkStateUsing,
	PaoPaoTalkStateDisAppear,
	MapRoleStateIdle=11,
	MapRoleStateRun,
	MapRoleStateAttack,
};
