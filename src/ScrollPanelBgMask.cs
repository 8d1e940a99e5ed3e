using UnityEngine;
using UnityEngine.UI;

public class ScrollPanelBgMask : MonoBehaviour
{
    public RectTransform bg;
    public RectTransform mask;
    public RawImage img;
    public bool MatchWidth = true;
    /// <summary>
    /// Keeps the mask square on the chosen side and stretches the UV width by the mask's aspect so
    /// the image is not distorted.
    /// </summary>
    protected void OnRectTransformDimensionsChange()
    {
        if(mask && bg)
        {
            mask.sizeDelta = Vector2.one * (MatchWidth?bg.rect.width : bg.rect.height);
        }
        if(img && mask)
        {
            var uv = img.uvRect;
            // A 2:1 mask with UV height 1 gives UV width 2.
            uv = new Rect(0, 0, uv.height * (mask.rect.width/mask.rect.height), uv.height);
            img.uvRect = uv;
        }
    }
}
