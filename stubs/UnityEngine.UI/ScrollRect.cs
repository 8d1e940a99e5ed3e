// Stand-in for Unity's UnityEngine.UI.ScrollRect: a drag moves the content along the enabled axes, and the normalized position is computed from the content's and viewport's rects as in Unity (0 = left/bottom, 1 = right/top). No inertia: a released drag is clamped back inside at once.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();

        private Vector2 m_PointerStartLocal;
        private Vector2 m_ContentStartPosition;
        private bool m_Dragging;

        private RectTransform viewRect { get { return viewport != null ? viewport : (RectTransform)transform; } }

        // The content's rect in the viewport's local space.
        private Bounds ContentBounds()
        {
            Rect r = content.rect;
            var b = new Bounds(viewRect.InverseTransformPoint(content.TransformPoint(new Vector3(r.xMin, r.yMin))), Vector3.zero);
            b.Encapsulate(viewRect.InverseTransformPoint(content.TransformPoint(new Vector3(r.xMax, r.yMax))));
            return b;
        }

        private float GetNormalized(int axis)
        {
            if (content == null) return 0f;
            Bounds cb = ContentBounds();
            Rect view = viewRect.rect;
            float viewMin = axis == 0 ? view.xMin : view.yMin, viewSize = axis == 0 ? view.width : view.height;
            if (cb.size[axis] <= viewSize + 0.001f) return viewMin > cb.min[axis] + 0.001f ? 1f : 0f;
            return (viewMin - cb.min[axis]) / (cb.size[axis] - viewSize);
        }

        private void SetNormalized(float value, int axis)
        {
            if (content == null) return;
            Bounds cb = ContentBounds();
            Rect view = viewRect.rect;
            float viewMin = axis == 0 ? view.xMin : view.yMin, viewSize = axis == 0 ? view.width : view.height;
            float contentMin = viewMin - value * (cb.size[axis] - viewSize);
            Vector2 pos = content.anchoredPosition;
            float moved = contentMin - cb.min[axis];
            if (Mathf.Abs(moved) < 0.001f) return;
            pos[axis] += moved;
            SetContentPosition(pos);
        }

        private void SetContentPosition(Vector2 pos)
        {
            if (!horizontal) pos.x = content.anchoredPosition.x;
            if (!vertical) pos.y = content.anchoredPosition.y;
            if (pos == content.anchoredPosition) return;
            content.anchoredPosition = pos;
            // Listeners are called at once on every move. Unity calls onValueChanged from
            // LateUpdate, once for each frame in which the content moved.
            onValueChanged.Invoke(normalizedPosition);
        }

        public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(value, 0); } }
        public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(value, 1); } }
        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !isActiveAndEnabled || content == null) return;
            m_Dragging = RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStartLocal);
            m_ContentStartPosition = content.anchoredPosition;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !isActiveAndEnabled) return;
            // The content follows the pointer one to one, even past its edges. Unity's default
            // elastic movement damps a drag beyond the bounds.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out Vector2 local))
                SetContentPosition(m_ContentStartPosition + local - m_PointerStartLocal);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (!m_Dragging) return;
            m_Dragging = false;
            Vector2 n = normalizedPosition;
            if (horizontal && (n.x < 0f || n.x > 1f)) horizontalNormalizedPosition = Mathf.Clamp01(n.x);
            if (vertical && (n.y < 0f || n.y > 1f)) verticalNormalizedPosition = Mathf.Clamp01(n.y);
        }
    }
}
