/// <summary>
/// Equipment slots, items and materials at 0–7; None is -1, not zero.
/// </summary>
public enum EquipType
{
	None = -1,
	Weapon = 0,
	SubWeapon = 1,
	Armor = 2,
	Ring = 3,
	Necklace = 4,
	Bracelet = 5,
	Item = 6,
	Material = 7
}
