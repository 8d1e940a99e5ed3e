using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 嵌套滑动组件 解决不同嵌套情况的问题
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollRepeater : MonoBehaviour, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler
{
    public ScrollRect Emitter;
    public ScrollRect Parent;
    public ScrollListener Listener;
    private bool beginDrag;
    /// <summary>
    /// Static switch: while false, all handlers and registration do nothing.
    /// </summary>
    public static bool Enabled = false;
    private bool isHorizontalMove;

    //开始拖拽
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!Enabled) return;
        Listener.OnBeginDrag(eventData);
        Parent.OnBeginDrag(eventData);
        beginDrag = true;
    }

    // 拖拽中
    public void OnDrag(PointerEventData eventData)
    {
        if (!Enabled) return;
        // The axis is fixed once per drag from the offset since press; a tie counts as vertical.
        if (beginDrag)
        {
            float absX = Mathf.Abs(eventData.position.x - eventData.pressPosition.x);
            float absY = Mathf.Abs(eventData.position.y - eventData.pressPosition.y);
            isHorizontalMove = absX > absY;
            beginDrag = false;
        }
        // A drag along the pager's axis goes to the pager and disables the inner scroll; otherwise
        // the pager and listener are disabled for the rest of the drag.
        if (Parent.horizontal)
        {
            if (isHorizontalMove)
            {
                Emitter.enabled = false;
                Listener.OnDrag(eventData);
                Parent.OnDrag(eventData);
            }
            else
            {
                if (!Emitter.enabled)
                {
                    Emitter.OnDrag(eventData);
                }
                Parent.enabled = false;
                Listener.enabled = false;
            }
        }
        else
        {
            if (!isHorizontalMove)
            {
                Emitter.enabled = false;
                Listener.OnDrag(eventData);
                Parent.OnDrag(eventData);
            }
            else
            {
                if (!Emitter.enabled)
                {
                    Emitter.OnDrag(eventData);
                }
                Parent.enabled = false;
                Listener.enabled = false;
            }
        }
    }

    //拖拽结束
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!Enabled) return;
        // Enabled flags are checked before they are restored, so only the side that owned the drag
        // receives OnEndDrag; the listener otherwise springs back.
        Emitter.enabled = true;
        Emitter.OnEndDrag(eventData);
        if (Parent.enabled)
        {
            Parent.OnEndDrag(eventData);
        }
        Parent.enabled = true;
        if (Listener.enabled)
        {
            Listener.OnEndDrag(eventData);
        }
        else
        {
            Listener.ResetOnEndDrag();
        }
        Listener.enabled = true;
    }

    public static ScrollRepeater RegistOnDrag(BaseMono baseMono, bool bind)
    {
        if (ScrollPanel.instance == null)
        {
            return null;
        }
        if (baseMono == null)
        {
            return null;
        }
        ScrollRect scroll = baseMono.GetComponentInChildren<ScrollRect>();
        ScrollRepeater repeater = RegistOnDrag(baseMono, scroll, bind);
        return repeater;
    }

    public static ScrollRepeater RegistOnDrag(BaseMono baseMono, ScrollRect scroll, bool bind = false)
    {
        if (!Enabled)
        {
            return null;
        }
        if (ScrollPanel.instance == null)
        {
            return null;
        }
        if (baseMono == null)
        {
            return null;
        }
        if (scroll == null)
        {
            return null;
        }
        // The component is added even when bind is false, but then null is returned and no item
        // holds it.
        var repeater = scroll.gameObject.AddComponent<ScrollRepeater>();
        repeater.Emitter = scroll;
        repeater.Parent = ScrollPanel.instance.scrollRect;
        repeater.Listener = ScrollPanel.instance.listener;
        if (!bind)
        {
            return null;
        }

        foreach (var item in ScrollPanel.instance.ItemData)
        {
            if (item.WndMono == baseMono)
            {
                item.BindScrollRepeater(repeater);
                break;
            }
        }
        return repeater;
    }
}
