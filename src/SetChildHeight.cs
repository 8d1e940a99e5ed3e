using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(ContentSizeFitter))]
public class SetChildHeight : MonoBehaviour
{
    public RectTransform child;

    private RectTransform parent;

    /// <summary>
    /// Sets the child's width, not its height, from the parent's height, which suits a rotated
    /// child.
    /// </summary>
    protected void OnRectTransformDimensionsChange()
    {
        if(child == null)
        {
            return;
        }
        if(parent == null)
        {
            parent = transform as RectTransform;
        }
        child.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parent.rect.height);
    }
}
