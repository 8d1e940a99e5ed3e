using UnityEngine;using UnityEngine.EventSystems;
using UnityEngine.Events;
/// <summary>
/// Forwards Unity pointer and drag callbacks to assignable delegates. Unassigned delegates are
/// ignored.
/// </summary>
public class BagScroll_EventHandler : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    , IPointerEnterHandler, IPointerExitHandler
{
    public UnityAction<PointerEventData> EventOnDrag;
    public UnityAction<PointerEventData> EventOnBeginDrag;
    public UnityAction<PointerEventData> EventOnEndDrag;
    public UnityAction<PointerEventData> EventOnEnter;
    public UnityAction<PointerEventData> EventOnExit;
    public void OnDrag(PointerEventData eventData)
    {
        EventOnDrag?.Invoke(eventData);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        EventOnBeginDrag?.Invoke(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        EventOnEndDrag?.Invoke(eventData);
    }


    /// <summary>
    /// Enter and exit are implemented explicitly, so they can only be invoked through the
    /// interface, which is how the EventSystem calls them.
    /// </summary>
    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        EventOnEnter?.Invoke(eventData);
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        EventOnExit?.Invoke(eventData);
    }
}
