// Stand-in for Unity's UnityEngine.Canvas, RenderMode and CanvasGroup: hold their render and group settings; a CanvasGroup that does not block raycasts hides its objects from UI raycasts and clicks.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        private Camera m_WorldCamera;
        // Left empty unless set: an overlay canvas has no camera.
        public Camera worldCamera { get { return m_WorldCamera; } set { m_WorldCamera = value; } }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }

        // Layout and meshes are kept up to date as values change, so there is nothing to flush.
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
    }
}
