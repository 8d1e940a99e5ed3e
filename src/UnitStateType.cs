/// <summary>
/// ForceMove is 0 and is the default value.
/// </summary>
public enum UnitStateType
{
	ForceMove,
	SlowDown,
	Freeze,
	Unstoppable,
	Numbness,
	Invincible,
	Rage,
	Tornado
}
