// Stand-in for Unity's uGUI layout and canvas helpers (GridLayoutGroup, LayoutElement, ContentSizeFitter, CanvasScaler, LayoutRebuilder, GraphicRaycaster): hold their settings; GraphicRaycaster finds the graphics of its canvas under a screen point.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class GridLayoutGroup : MonoBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing = Vector2.zero;
        public Constraint constraint;
        public int constraintCount = 2;

        // Lays the active children out in cells, row by row from the top left, as the layout pass does each frame.
        void LateUpdate()
        {
            var rt = transform as RectTransform;
            var cells = new System.Collections.Generic.List<RectTransform>();
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf && child is RectTransform crt && !(child.GetComponent<LayoutElement>()?.ignoreLayout ?? false)) cells.Add(crt);
            if (rt == null || cells.Count == 0) return;
            float width = rt.rect.width, height = rt.rect.height;
            int cols = constraint == Constraint.FixedColumnCount ? constraintCount
                : constraint == Constraint.FixedRowCount ? Mathf.CeilToInt(cells.Count / (float)Mathf.Max(1, constraintCount))
                : Mathf.Max(1, Mathf.FloorToInt((width + spacing.x) / (cellSize.x + spacing.x)));
            cols = Mathf.Max(1, cols);
            for (int i = 0; i < cells.Count; i++)
            {
                int col = i % cols, row = i / cols;
                cells[i].sizeDelta = cellSize;
                cells[i].anchoredPosition = new Vector2(-rt.pivot.x * width + cellSize.x / 2 + col * (cellSize.x + spacing.x),
                    (1 - rt.pivot.y) * height - cellSize.y / 2 - row * (cellSize.y + spacing.y));
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : MonoBehaviour
    {
        public bool ignoreLayout;
        public float preferredHeight = -1f;
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : MonoBehaviour { }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }

    public static class LayoutRebuilder
    {
        // Rects keep the values set on them, so there is no pending layout to apply.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public class GraphicRaycaster : MonoBehaviour
    {
        // The camera of this raycaster's canvas: none for an overlay canvas.
        public Camera eventCamera
        {
            get
            {
                Canvas canvas = GetComponent<Canvas>();
                return canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
            }
        }

        // Adds a hit for each graphic of this canvas (not of canvases nested in it) under the point;
        // depth grows with the canvas's sorting order and with draw order inside it.
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas canvas = GetComponent<Canvas>();
            int order = 0, baseDepth = canvas == null ? 0 : canvas.sortingOrder * 100000;
            Camera cam = eventCamera;
            Collect(transform, true);

            void Collect(Transform t, bool root)
            {
                if (!t.gameObject.activeInHierarchy || (!root && t.GetComponent<Canvas>() != null)) return;
                order++;
                var graphic = t.GetComponent<Graphic>();
                if (graphic != null && graphic.Raycast(eventData.position, cam))
                    resultAppendList.Add(new RaycastResult { gameObject = t.gameObject, module = this, depth = baseDepth + order });
                for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), false);
            }
        }
    }
}
