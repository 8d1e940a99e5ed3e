using UnityEngine;

/// <summary>
/// Runs in edit mode too, so layout previews match the device safe area.
/// </summary>
[ExecuteInEditMode]
public class SetCanvasBounds : MonoBehaviour
{
    public RectTransform panel;
    public bool OnlyTopAnchor;
    Rect lastSafeArea = new Rect(0, 0, 0, 0);

    /// <summary>
    /// Turns the safe-area pixels into normalized anchors. With OnlyTopAnchor, only the top and
    /// right edges are inset.
    /// </summary>
    void ApplySafeArea(Rect area)
    {
        panel.anchoredPosition = Vector2.zero;
        panel.sizeDelta = Vector2.zero;

        Vector2 anchorMin = area.position;
        Vector2 anchorMax = area.position + area.size;

        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;

        if (!OnlyTopAnchor)
        {
            panel.anchorMin = anchorMin;
        }
        panel.anchorMax = anchorMax;
        lastSafeArea = area;
    }

    protected void OnRectTransformDimensionsChange()
    {
        if (panel == null)
        {
            panel = transform as RectTransform;
        }
        Rect safeArea = UnityEngine.Screen.safeArea;

        // Reapplies only when the safe area changes, to avoid resetting the panel on every layout
        // pass.
        if (safeArea != lastSafeArea)
        {
            ApplySafeArea(safeArea);
        }
    }
}
