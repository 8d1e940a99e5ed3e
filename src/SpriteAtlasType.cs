/// <summary>
/// Default(SpriteAtlasType) is Fight.
/// </summary>
public enum SpriteAtlasType
{
	Fight,
	UIMain
}
