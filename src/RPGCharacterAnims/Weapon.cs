namespace RPGCharacterAnims
{
	/// <summary>
	/// SHIELD is pinned to 11, so 10 has no member and ARMEDSHIELD is 12.
	/// </summary>
	public enum Weapon
	{
		UNARMED,
		TWOHANDSWORD,
		TWOHANDSPEAR,
		TWOHANDAXE,
		TWOHANDBOW,
		TWOHANDCROSSBOW,
		STAFF,
		ARMED,
		RELAX,
		RIFLE,
		SHIELD = 11,
		ARMEDSHIELD
	}
}
