// Stand-in for Unity's UnityEngine.UI.Graphic, MaskableGraphic, VertexHelper, UIVertex and ICanvasRaycastFilter: holds colour, material and raycast settings; builds its mesh into a VertexHelper that nothing draws.
using System.Collections.Generic;

namespace UnityEngine
{
    // Lets a component veto raycast hits on its object and the objects below it.
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector4 uv0;
    }

    // Collects the vertices and triangles a Graphic builds for its mesh.
    public class VertexHelper
    {
        public readonly List<UIVertex> vertices = new List<UIVertex>();
        public readonly List<int> indices = new List<int>();
        public void Clear() { vertices.Clear(); indices.Clear(); }
        public void AddVert(Vector3 position, Color32 color, Vector4 uv0)
        {
            vertices.Add(new UIVertex { position = position, color = color, uv0 = uv0 });
        }
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        // Kept out of the inspector's placeholders: a graphic's material is normally left empty.
        [SerializeField] private Material m_Material;
        [SerializeField] private bool m_RaycastTarget = true;
        private readonly VertexHelper m_Mesh = new VertexHelper();
        private bool m_VerticesDirty = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        // Without a material of its own a graphic uses the shared default one, as in Unity.
        public virtual Material material { get { return m_Material != null ? m_Material : defaultGraphicMaterial; } set { m_Material = value; SetMaterialDirty(); } }
        private static Material s_DefaultMaterial;
        public static Material defaultGraphicMaterial { get { return s_DefaultMaterial != null ? s_DefaultMaterial : (s_DefaultMaterial = new Material { name = "Default UI Material" }); } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public virtual void SetAllDirty() { SetMaterialDirty(); SetVerticesDirty(); }
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { m_VerticesDirty = true; }

        // The mesh as it would be drawn, rebuilt on first read after the vertices were marked dirty.
        public VertexHelper mesh
        {
            get
            {
                if (m_VerticesDirty && rectTransform != null) { m_VerticesDirty = false; OnPopulateMesh(m_Mesh); OnFillVBO(new List<UIVertex>()); }
                return m_Mesh;
            }
        }

        // The legacy mesh hook; newer code overrides OnPopulateMesh instead.
        protected virtual void OnFillVBO(List<UIVertex> vbo) { }

        // Fills the rect with one quad in the graphic's colour.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = rectTransform.rect;
            vh.AddVert(new Vector3(r.xMin, r.yMin), color, Vector4.zero);
            vh.AddVert(new Vector3(r.xMin, r.yMax), color, new Vector4(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), color, new Vector4(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), color, new Vector4(1, 0));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        // A hit when the point lies in the rect and no raycast filter on this object or above it
        // (a CanvasGroup that does not block raycasts, a GuideMask hole) turns it down.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled || !raycastTarget || rectTransform == null) return false;
            if (!RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera)) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (var filter in t.GetComponents<ICanvasRaycastFilter>())
                    if (!(filter is Behaviour b && !b.enabled) && !filter.IsRaycastLocationValid(sp, eventCamera)) return false;
            return true;
        }
    }

    public abstract class MaskableGraphic : Graphic { }
}
