/// <summary>
/// Starts at 1, so default(TalentEffectType), 0, matches no member.
/// </summary>
public enum TalentEffectType
{
	HpMax = 1,
	Attack,
	Heal,
	Gold,
	Speed,
	Defense,
	WeaponAttrPer,
	ArmorAttrPer,
	JewelryAttrPer
}
