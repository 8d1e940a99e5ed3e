/// <summary>
/// Null is 0, the default for an uninitialised state.
/// </summary>
public enum StateID
{
	Null,
	Stroll,
	SearchEnemy,
	Attack,
	WaitingForAttack,
	Stand,
	RushAttack,
	ChargeAttack
}
