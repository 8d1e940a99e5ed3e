// Stand-in for TextMesh Pro (TMPro): TMP_Text, TextMeshProUGUI, TextMeshPro, TMP_FontAsset and the enums the game sets; texts hold their string and style and draw nothing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260,
        Left = 513, Center = 514, Right = 516,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028,
    }

    /// <summary>
    /// Only Overflow and Truncate exist here; TextMesh Pro also has Ellipsis, Masking and more,
    /// with the same values for these two.
    /// </summary>
    public enum TextOverflowModes { Overflow = 0, Truncate = 3 }

    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public TMP_FontAsset font;
        public float fontSize = 36f;
        public float fontSizeMin = 18f;
        public float fontSizeMax = 72f;
        public bool enableAutoSizing;
        public float lineSpacing;
        public bool enableWordWrapping = true;
        public TextOverflowModes overflowMode = TextOverflowModes.Overflow;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;

        public virtual string text { get { return m_text; } set { m_text = value ?? ""; SetVerticesDirty(); } }
        public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}
