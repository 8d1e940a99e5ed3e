// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the current event system, raycasts through the scene's GraphicRaycasters, and whether the pointer is over UI (set by PointerDriver for the frames of a gesture).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem s_Current;
        private GameObject m_PointerOver;
        // The UI object under the pointer; null while the pointer is not over UI.
        public GameObject pointerOverObject { get { return m_PointerOver; } set { m_PointerOver = value; } }

        // The scene's event system; one is made when the scene has none, as every game scene has one.
        public static EventSystem current
        {
            get
            {
                if (s_Current == null) s_Current = FindObjectOfType<EventSystem>();
                if (s_Current == null) s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
        }

        private void Awake()
        {
            if (s_Current == null) s_Current = this;
        }

        public bool IsPointerOverGameObject() { return pointerOverObject != null && pointerOverObject.activeInHierarchy; }
        public bool IsPointerOverGameObject(int pointerId) { return IsPointerOverGameObject(); }

        // Every hit of every enabled GraphicRaycaster, nearest first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var raycaster in FindObjectsOfType<GraphicRaycaster>())
                if (raycaster.isActiveAndEnabled) raycaster.Raycast(eventData, raycastResults);
            raycastResults.Sort((a, b) => b.depth.CompareTo(a.depth));
        }
    }
}
