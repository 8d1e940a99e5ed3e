using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WndItemDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Graphic graphic;
    public static bool IsDrag { get; set; }
    /// <summary>
    /// 开始拖拽
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // IsDrag is static, so at most one drag is tracked at a time. Slots read it to decide
        // whether to react to hover.
        IsDrag = true;
        SetDraggedPosition(eventData);
        // Raycasts are turned off on the dragged graphic so the drop hits the slot under the
        // pointer, not the item itself.
        graphic.raycastTarget = false;
        // A pointer-up is sent to this object when the drag starts, ending any press in progress.
        ExecuteEvents.Execute<IPointerUpHandler>(gameObject, eventData, ExecuteEvents.pointerUpHandler);
    }

    /// <summary>
    /// 拖拽过程中
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    /// <summary>
    /// 停止拖拽
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
        // The skill window gets a pointer-up before IsDrag is cleared. IsDrag is still true at
        // that moment.
        ExecuteEvents.Execute<IPointerUpHandler>(BaseWndSingleton<WndSkill, WndSkillMono>.Instance.mono.gameObject, eventData, ExecuteEvents.pointerUpHandler);
        IsDrag = false;
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        var rt = gameObject.GetComponent<RectTransform>();
        // The item stays where it was when the screen point cannot be projected onto its plane.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out var globalMousePos))
        {
            rt.position = globalMousePos;
        }
    }
}
