/// <summary>
/// Card is 0, the default value.
/// </summary>
public enum UpgradeParms
{
	Card,
	Gold,
	Exp
}
