/// <summary>
/// Every value is explicit, so reordering the members keeps their numbers.
/// </summary>
public enum SoundClickType
{
	NormalClick = 0,
	Ok = 1,
	Cancle = 2,
	Fail = 3,
	Enable = 4,
	Tab = 5,
}
