using UnityEngine;

[ExecuteInEditMode]
public class SetSafeAreaOutRect : MonoBehaviour
{

    public RectTransform rectTop;
    public RectTransform rectBottom;

    float heightTop = 0;
    float heightBottom = 0;
    Rect lastSafeArea = new Rect(0, 0, 0, 0);


    /// <summary>
    /// Grows the top bar by the notch inset and the bottom bar by the bottom inset, on top of the
    /// heights first measured. A measured height of 0 is re-read on the next change.
    /// </summary>
    protected void OnRectTransformDimensionsChange()
    {
        Rect safeArea = UnityEngine.Screen.safeArea;
        if (safeArea!=lastSafeArea)
        {
            if (rectTop)
            {
                if (heightTop == 0)
                {
                    heightTop = rectTop.rect.height;
                }
                rectTop.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, heightTop + (UnityEngine.Screen.height - (safeArea.size.y + safeArea.y)));
            }
            if (rectBottom)
            {
                if (heightBottom == 0)
                {
                    heightBottom = rectBottom.rect.height;
                }
                rectBottom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, heightBottom + (safeArea.y));
            }
            lastSafeArea = safeArea;
        }
    }
}
