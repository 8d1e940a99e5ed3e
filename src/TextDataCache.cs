/*
 * Snapshots the styling of a legacy Unity UI Text into serialized fields and later applies that
 * snapshot to a TextMesh Pro label, translating each setting to its nearest TMP equivalent.
 * SetData must run before Restore for the values to mean anything. Restore only reads the fields,
 * so one snapshot can be applied to any number of labels.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextDataCache : MonoBehaviour
{
    public string Text;
    public Color Color;
    public float Size;
    public float LineSpacing;
    public bool BestFit;
    /// <summary>
    /// Minimum auto-size. Restore applies it only when BestFit is true.
    /// </summary>
    public float MinSzie;
    public float MaxSize;
    public HorizontalWrapMode horizontalOverflow;
    public VerticalWrapMode verticalOverflow;
    public TextAnchor Align;
    public Vector2 sizeDelta;


    public void SetData(Text txt)
    {
        Text = txt.text;
        Color = txt.color;
        Size = txt.fontSize;
        LineSpacing = txt.lineSpacing;
        BestFit = txt.resizeTextForBestFit;
        MinSzie = txt.resizeTextMinSize;
        MaxSize = txt.resizeTextMaxSize;
        horizontalOverflow = txt.horizontalOverflow;
        verticalOverflow = txt.verticalOverflow;
        Align= txt.alignment;
        // Assumes the Text sits on a RectTransform. On a plain Transform the cast gives null and
        // reading sizeDelta throws.
        sizeDelta = (txt.transform as RectTransform).sizeDelta;
    }
    public void Restore(TextMeshProUGUI txt)
    {
        // Restore always turns raycasting off, whatever the source Text had.
        txt.raycastTarget = false;
        txt.text = Text;
        txt.color = Color;
        txt.fontSize = Size;
        txt.lineSpacing = LineSpacing;
        txt.enableAutoSizing = BestFit;
        // When BestFit is false the target keeps its own min and max sizes.
        if (BestFit)
        {
            txt.fontSizeMin = MinSzie;
            txt.fontSizeMax = MaxSize;
        }
        // Word wrapping is on only for Wrap horizontally together with Overflow vertically. For
        // example, Wrap with Truncate vertically gives no wrapping, and the next line then picks
        // Truncate overflow.
        txt.enableWordWrapping = verticalOverflow == VerticalWrapMode.Overflow && horizontalOverflow == HorizontalWrapMode.Wrap;
        txt.overflowMode = horizontalOverflow == HorizontalWrapMode.Wrap && verticalOverflow == VerticalWrapMode.Overflow ? TextOverflowModes.Overflow : TextOverflowModes.Truncate;
        (txt.transform as RectTransform).sizeDelta = sizeDelta;

        // Each of the nine TextAnchor values maps to the TMP alignment at the same vertical and
        // horizontal position.
        switch (Align)
        {
            case TextAnchor.UpperLeft:
                txt.alignment = TextAlignmentOptions.TopLeft;
                break;
            case TextAnchor.UpperCenter:
                txt.alignment = TextAlignmentOptions.Top;
                break;
            case TextAnchor.UpperRight:
                txt.alignment = TextAlignmentOptions.TopRight;
                break;
            case TextAnchor.MiddleLeft:
                txt.alignment = TextAlignmentOptions.Left;
                break;
            case TextAnchor.MiddleCenter:
                txt.alignment = TextAlignmentOptions.Center;
                break;
            case TextAnchor.MiddleRight:
                txt.alignment = TextAlignmentOptions.Right;
                break;
            case TextAnchor.LowerLeft:
                txt.alignment = TextAlignmentOptions.BottomLeft;
                break;
            case TextAnchor.LowerCenter:
                txt.alignment = TextAlignmentOptions.Bottom;
                break;
            case TextAnchor.LowerRight:
                txt.alignment = TextAlignmentOptions.BottomRight;
                break;
        }
    }
}
