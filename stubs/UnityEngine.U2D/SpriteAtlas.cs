// Stand-in for Unity's SpriteAtlas: art has no files here, so an atlas gives a blank sprite of the
// asked name (the same one each time), and lists the sprites it has handed out.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public SpriteAtlas() { }
        public int spriteCount => sprites.Count;

        public Sprite GetSprite(string name)
        {
            if (name == null) return null;
            if (!sprites.TryGetValue(name, out var s) || s == null) sprites[name] = s = new Sprite { name = name };
            return s;
        }

        public int GetSprites(Sprite[] sprites)
        {
            int n = 0;
            foreach (var s in this.sprites.Values) { if (n >= sprites.Length) break; sprites[n++] = s; }
            return n;
        }
    }
}
