/// <summary>
/// MaxHp is 0 and is also the default value.
/// </summary>
public enum UnitAdvancePropertyType
{
	MaxHp,
	Crit,
	Confuse,
	CD,
	AttackDistance,
	Revive,
	Suck
}
