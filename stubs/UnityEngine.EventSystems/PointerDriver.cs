// Stand-in for the pointer input a player gives through Unity's input module: the host's click, drag and show commands deliver pointer events to named objects the way the event system would.
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class PointerDriver
    {
        private static bool IsUI(GameObject go) { return go.transform is RectTransform && go.GetComponentInParent<Canvas>() != null; }

        private static Camera CanvasCamera(GameObject go)
        {
            Canvas canvas = go.GetComponentInParent<Canvas>();
            return canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
        }

        // Where the object is on screen: a UI element through its canvas's camera, anything else
        // through the main camera.
        public static Vector2 ScreenPosition(GameObject go)
        {
            if (IsUI(go)) return RectTransformUtility.WorldToScreenPoint(CanvasCamera(go), go.transform.position);
            Camera cam = Camera.main;
            return cam != null ? (Vector2)cam.WorldToScreenPoint(go.transform.position) : (Vector2)go.transform.position;
        }

        private static RaycastResult Hit(GameObject go)
        {
            return new RaycastResult { gameObject = go, module = IsUI(go) ? go.GetComponentInParent<GraphicRaycaster>() : null };
        }

        // Active, not under a CanvasGroup that lets raycasts through, and interactable if it is a control.
        private static bool Reachable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            foreach (var group in go.GetComponentsInParent<CanvasGroup>())
                if (group.enabled && !group.blocksRaycasts) return false;
            Selectable selectable = go.GetComponent<Selectable>();
            return selectable == null || (selectable.isActiveAndEnabled && selectable.IsInteractable());
        }

        private static void Press(GameObject go, PointerEventData data, Vector2 pos)
        {
            EventSystem.current.pointerOverObject = IsUI(go) ? go : null;
            data.position = data.pressPosition = pos;
            data.pointerCurrentRaycast = data.pointerPressRaycast = Hit(go);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerEnterHandler);
            GameObject down = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            data.pointerPress = down != null ? down : ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
        }

        // Pointer down, up and click on the object (each going to the object or its nearest parent
        // with a handler), as a tap on it would, within the current frame; Input only sees the
        // pointer move there, so code polling the mouse button does not take the tap for its own.
        // True when any handler took part.
        public static bool Click(GameObject go)
        {
            if (!Reachable(go)) return false;
            var data = new PointerEventData(EventSystem.current);
            Vector2 pos = ScreenPosition(go);
            Input.mousePosition = pos;
            Press(go, data, pos);
            bool handled = data.pointerPress != null;
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (clickHandler != null && clickHandler == data.pointerPress) ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerExitHandler);
            EventSystem.current.pointerOverObject = null;
            return handled;
        }

        // A touch that presses on one object, moves to the other and lifts there: three frames, one
        // for each step, with Input's mouse position and button following the finger for code
        // that polls Input.
        public static void Drag(GameObject from, GameObject to)
        {
            if (!Reachable(from) || to == null) return;
            var data = new PointerEventData(EventSystem.current);
            Vector2 start = ScreenPosition(from), end = ScreenPosition(to);
            Input.SetMouse(start, true);
            Press(from, data, start);
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(from);
            EngineLoop.Frame();

            // The drag starts where the finger went down and then jumps to the target.
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
            data.dragging = data.pointerDrag != null;
            data.delta = end - start;
            data.position = end;
            data.pointerCurrentRaycast = Hit(to);
            EventSystem.current.pointerOverObject = IsUI(to) ? to : null;
            Input.SetMouse(end, true);
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
            if (to != from)
            {
                ExecuteEvents.ExecuteHierarchy(from, data, ExecuteEvents.pointerExitHandler);
                ExecuteEvents.ExecuteHierarchy(to, data, ExecuteEvents.pointerEnterHandler);
            }
            EngineLoop.Frame();

            // Release, in the input module's order: up to the pressed object, then click (when the
            // finger lifts on the pressed object without a drag) or drop, then end-drag.
            data.delta = Vector2.zero;
            Input.SetMouse(end, false);
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            if (!data.dragging && data.pointerPress != null && data.pointerPress == ExecuteEvents.GetEventHandler<IPointerClickHandler>(to))
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
            else if (data.dragging)
                ExecuteEvents.ExecuteHierarchy(to, data, ExecuteEvents.dropHandler);
            if (data.dragging) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
            ExecuteEvents.ExecuteHierarchy(to, data, ExecuteEvents.pointerExitHandler);
            EngineLoop.Frame();
            EventSystem.current.pointerOverObject = null;
        }

        // One line "path: text" for each active Text and TMP text that is not empty, path being the
        // names from the root down joined with '/' (line breaks in the text shown as \n).
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (var graphic in Object.FindObjectsOfType<Graphic>())
            {
                string text = graphic is Text t ? t.text : graphic is TMPro.TMP_Text tmp ? tmp.text : null;
                if (string.IsNullOrEmpty(text) || !graphic.gameObject.activeInHierarchy) continue;
                var names = new List<string>();
                for (Transform tr = graphic.transform; tr != null; tr = tr.parent) names.Insert(0, tr.name);
                sb.Append(string.Join("/", names)).Append(": ").Append(text.Replace("\n", "\\n")).Append('\n');
            }
            return sb.ToString();
        }
    }
}
