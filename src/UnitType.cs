/// <summary>
/// None is last (3). The default value, 0, is Player.
/// </summary>
public enum UnitType
{
	Player,
	Enemy,
	ThirdSide,
	None
}
