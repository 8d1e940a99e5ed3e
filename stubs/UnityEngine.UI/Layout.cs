// Stand-in for Unity's uGUI layout and canvas helpers (GridLayoutGroup, LayoutElement, ContentSizeFitter, CanvasScaler, LayoutRebuilder, GraphicRaycaster): hold their settings; GraphicRaycaster finds the graphics of its canvas under a screen point.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing = Vector2.zero;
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
