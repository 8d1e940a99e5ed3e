// Stand-in for Unity's UnityEngine.UI.Text and its layout enums (TextAnchor, HorizontalWrapMode, VerticalWrapMode): holds the text and its style; its preferred height comes from a plain per-character estimate.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
}

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        public int fontSize = 14;
        public float lineSpacing = 1f;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize = 10;
        public int resizeTextMaxSize = 40;
        public HorizontalWrapMode horizontalOverflow = HorizontalWrapMode.Wrap;
        public VerticalWrapMode verticalOverflow = VerticalWrapMode.Truncate;
        public TextAnchor alignment = TextAnchor.UpperLeft;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; SetVerticesDirty(); } }

        // A plain measure: wide (CJK) characters take one em, others about half; lines break at
        // '\n' and, when the text wraps, where a line would pass the rect's width.
        public float preferredHeight
        {
            get
            {
                float wrapWidth = horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null ? rectTransform.rect.width : 0f;
                if (string.IsNullOrEmpty(text)) return 0f;
                float lineWidth = 0f;
                int lines = 1;
                foreach (char c in text)
                {
                    if (c == '\n') { lines++; lineWidth = 0f; continue; }
                    float w = fontSize * (c >= 0x2E80 ? 1f : 0.55f);
                    if (wrapWidth > 0f && lineWidth > 0f && lineWidth + w > wrapWidth) { lines++; lineWidth = 0f; }
                    lineWidth += w;
                }
                return lines * fontSize * 1.2f * lineSpacing;
            }
        }

        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }
    }
}
