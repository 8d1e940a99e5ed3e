using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards Unity drag and click events to delegates the item script sets; unset delegates are
/// skipped.
/// </summary>
public class ItemUIHandler : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
    //下面三个 要相应的在item脚本里面声明  
    public UnityAction<PointerEventData> EventOnDrag;               //声明一个拖拽响应方法委托  
    public UnityAction<GameObject, PointerEventData> EventOnBeginDrag;  //声明一个开始拖拽响应方法委托  
    public UnityAction<PointerEventData> EventOnEndDrag;            //声明一个结束拖拽响应方法委托  
    public UnityAction<GameObject> EventOnClick;

    public void OnDrag(PointerEventData eventData)
    {
        if (EventOnDrag != null)
        {
            EventOnDrag(eventData);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (EventOnBeginDrag != null)
        {
            // Passes its own GameObject so one handler can serve many items.
            EventOnBeginDrag(gameObject, eventData);

        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (EventOnEndDrag != null)
        {
            EventOnEndDrag(eventData);

        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        EventOnClick?.Invoke(gameObject);
    }
}
