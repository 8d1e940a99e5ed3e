// Stand-in for Unity's Collider, BoxCollider, SphereCollider and CapsuleCollider: they hold their shape
// values and give Physics their world-space shape through the transform's position, rotation and scale.
namespace UnityEngine
{
    public class Collider : Component
    {
        // The first collider made hooks the trigger pass onto the frame loop.
        static Collider() { Physics.Hook(); }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>
        /// In this stub a collider whose class does not override these two members has no shape, so
        /// Physics raycasts and the trigger pass skip it; in Unity every collider type takes part
        /// in those queries.
        /// </summary>
        internal virtual bool HasShape => false;
        internal virtual Shape Shape() => default;

        internal static float MaxAbs(float a, float b) => Mathf.Max(Mathf.Abs(a), Mathf.Abs(b));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool HasShape => true;
        internal override Shape Shape()
        {
            Vector3 s = transform.lossyScale;
            return new Shape { box = true, a = transform.TransformPoint(center), rot = transform.rotation,
                half = Vector3.Scale(size, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))) * 0.5f };
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override bool HasShape => true;
        internal override Shape Shape()
        {
            Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
            return new Shape { a = c, b = c, r = radius * MaxAbs(MaxAbs(s.x, s.y), s.z) };
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        /// <summary>The axis the capsule lies along: 0 = X, 1 = Y, 2 = Z.</summary>
        public int direction { get; set; } = 1;

        internal override bool HasShape => true;
        internal override Shape Shape()
        {
            Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
            float along = direction == 0 ? s.x : direction == 2 ? s.z : s.y;
            float across = direction == 0 ? MaxAbs(s.y, s.z) : direction == 2 ? MaxAbs(s.x, s.y) : MaxAbs(s.x, s.z);
            float r = radius * across, half = Mathf.Max(height * Mathf.Abs(along) * 0.5f - r, 0);
            Vector3 axis = transform.rotation * (direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up);
            return new Shape { a = c - axis * half, b = c + axis * half, r = r };
        }
    }
}
