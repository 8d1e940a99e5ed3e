using UnityEngine;
using UnityEngine.U2D;

public static class SpriteLoader
{
/// <summary>
/// Atlases are loaded from Resources/Atlas/&lt;pack&gt;. Returns null when the atlas is missing;
/// GetSprite returns null for an unknown name.
/// </summary>
public static Sprite Load(string pack, string name)
{
SpriteAtlas atlas = Resources.Load<SpriteAtlas>("Atlas/" + pack);
if (atlas == null) return null;
return atlas.GetSprite(name);
}
/// <summary>
/// Unlike Load, the path is used as given with no "Atlas/" prefix, and a missing atlas throws.
/// </summary>
public static Sprite[] GetSprites(string pack)
{
SpriteAtlas cache = Resources.Load<SpriteAtlas> (pack);
Sprite[] list = new Sprite[cache.spriteCount];
cache.GetSprites (list);
return list;
}
}
