/*
 * Sets its LayoutElement's preferred height to UIAdapt.GetOffsetHeight whenever the rect's
 * dimensions change. The required component is fetched lazily if the field was left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(LayoutElement))]
public class LayoutElementAdapt : MonoBehaviour
{
    public LayoutElement layoutElement;
    //溢出刷新通知
    protected void OnRectTransformDimensionsChange()
    {
        if (layoutElement==null)
        {
            layoutElement = GetComponent<LayoutElement>();
        }

        layoutElement.preferredHeight = UIAdapt.GetOffsetHeight();
    }

}
