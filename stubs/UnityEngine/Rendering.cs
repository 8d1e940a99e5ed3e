// Stand-in for Unity's rendering types (Renderer, MeshRenderer, SpriteRenderer, TrailRenderer, Material,
// MaterialPropertyBlock, Shader, Texture, Texture2D, RenderTexture, Sprite): they hold their values and
// draw nothing. Art has no files here, so a blank one of each can be made with a parameterless constructor.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public Shader() { }
        /// <summary>The same shader object for the same name, as Unity's Find gives.</summary>
        public static Shader Find(string name)
        {
            lock (shaders)
            {
                // Any name gives a shader here, made on the first request and kept. Unity's Find
                // gives null for a shader it cannot find.
                if (!shaders.TryGetValue(name, out var s) || s == null) shaders[name] = s = new Shader { name = name };
                return s;
            }
        }
        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
                return id;
            }
        }
    }

    /// <summary>Shader property values by id; Material keeps its own in one.</summary>
    public class MaterialPropertyBlock
    {
        internal Dictionary<int, object> values = new Dictionary<int, object>();

        public void SetColor(int id, Color value) => values[id] = value;
        public Color GetColor(int id) => values.TryGetValue(id, out var v) && v is Color c ? c : default;
    }

    public class Material : Object
    {
        readonly MaterialPropertyBlock props = new MaterialPropertyBlock();
        static readonly int colorId = Shader.PropertyToID("_Color");

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            props.values = new Dictionary<int, object>(source.props.values);
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
        }

        public Shader shader { get; set; }
        public Color color { get => props.values.ContainsKey(colorId) ? props.GetColor(colorId) : Color.white; set => props.SetColor(colorId, value); }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public Vector2 mainTextureOffset { get; set; }

        public void SetColor(string name, Color value) => props.SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int id, Color value) => props.SetColor(id, value);
        public Color GetColor(int id) => props.GetColor(id);
        public void SetFloat(string name, float value) => props.values[Shader.PropertyToID(name)] = value;
        public void SetInt(int id, int value) => props.values[id] = (float)value;
        public void SetVector(string name, Vector4 value) => props.values[Shader.PropertyToID(name)] = value;
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        /// <summary>Nothing is drawn, so the bounds are the object's position with no size.</summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set { shared = new[] { value }; instanced = false; } }

        /// <summary>As in Unity, the first read gives this renderer its own copies of its shared materials.</summary>
        public Material material
        {
            get { Instance(); if (shared.Length == 0) shared = new[] { new Material() }; return shared[0]; }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials { get { Instance(); return (Material[])shared.Clone(); } }
        void Instance()
        {
            if (instanced) return;
            instanced = true;
            for (int i = 0; i < shared.Length; i++)
                if (shared[i] != null) shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) { block.values = new Dictionary<int, object>(properties.values); }
        public void GetPropertyBlock(MaterialPropertyBlock dest) { dest.values = new Dictionary<int, object>(block.values); }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        /// <summary>
        /// This is empty because no trail points are kept here. Unity's Clear removes the points
        /// the trail has already laid down.
        /// </summary>
        public void Clear() { }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    /// <summary>Holds its pixels. LoadImage takes a PNG's (or JPEG's) size from its header and keeps the bytes;
    /// EncodeToPNG gives those bytes back, or encodes the held pixels once they have been written.</summary>
    public class Texture2D : Texture
    {
        Color32[] pixels;
        byte[] loaded;

        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            // The format, mip chain and linear arguments are ignored, and the pixels are always
            // held as Color32. A negative product of width and height gives an empty array.
            base.width = width; base.height = height;
            pixels = new Color32[Math.Max(width * height, 0)];
        }

        /// <summary>Copies from the screen or active RenderTexture; nothing is drawn, so the copied pixels are blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height) pixels[(destY + y) * width + destX + x] = new Color32(0, 0, 0, 255);
            loaded = null;
        }
        /// <summary>
        /// This is empty because the pixels only live in the array. Unity's Apply uploads the pixel
        /// changes to the GPU.
        /// </summary>
        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            if (!ImageSize(data, out int w, out int h)) return false;
            width = w; height = h;
            // Pixels are not decoded and stay all zero. Unity's LoadImage fills them from the
            // image and resizes the texture.
            pixels = new Color32[w * h];
            loaded = (byte[])data.Clone();
            return true;
        }

        public byte[] EncodeToPNG()
        {
            // Only a loaded PNG comes back as its own bytes. A loaded JPEG falls through and is
            // encoded from its zeroed pixels, unlike Unity, which encodes the decoded image.
            if (loaded != null && loaded.Length > 8 && loaded[0] == 0x89 && loaded[1] == 'P') return (byte[])loaded.Clone();
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    // Every row gets filter type 0 and is written from the last row up to the
                    // first.
                    z.WriteByte(0);
                    for (int x = 0; x < width; x++) { var p = pixels[y * width + x]; z.WriteByte(p.r); z.WriteByte(p.g); z.WriteByte(p.b); z.WriteByte(p.a); }
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, width); BigEndian(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
                h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
                return w > 0 && h > 0;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                // JPEG: the size is in the first start-of-frame segment.
                for (int i = 2; i + 9 < d.Length;)
                {
                    if (d[i] != 0xFF) return false;
                    int marker = d[i + 1], len = d[i + 2] << 8 | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = d[i + 5] << 8 | d[i + 6]; w = d[i + 7] << 8 | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static uint[] crcTable;
        static void Chunk(Stream s, string type, byte[] data)
        {
            if (crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; t[n] = c; }
                crcTable = t;
            }
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8; i++) crc = crcTable[(crc ^ head[i]) & 0xFF] ^ (crc >> 8);
            foreach (byte b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(head); s.Write(data); s.Write(tail);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture() : this(256, 256, 0) { }
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width; this.height = height; this.depth = depth; this.format = format;
        }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool useMipMap { get; set; }
    }

    public class Sprite : Object
    {
        public Sprite() { }
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
    }
}
