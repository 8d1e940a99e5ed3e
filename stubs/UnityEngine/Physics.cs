// Stand-in for Unity's 3D physics queries (Physics, Ray, RaycastHit, LayerMask): rays are really
// intersected with the active colliders' shapes in world space, and each frame a trigger pass sends
// OnTriggerEnter / OnTriggerStay / OnTriggerExit(Collider) to the MonoBehaviours on both objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 m_Origin, m_Direction;
        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
        public Vector3 origin => m_Origin;
        public Vector3 direction => m_Direction;
        public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    /// <summary>A fixed layer table: Unity's built-in layers plus the names the game uses, from 8 up.</summary>
    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "Place"; names[9] = "Ground"; names[10] = "Wall";
        }
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>Nearest hit among the active, enabled colliders on the mask's layers; a ray that starts inside a collider does not hit it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            direction = direction.normalized;
            if (direction == Vector3.zero) return false;
            float best = maxDistance;
            bool found = false;
            foreach (var c in ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Shape().Raycast(origin, direction, best, out float t) && (!found || t < best))
                {
                    found = true; best = t;
                    hitInfo = new RaycastHit { collider = c, distance = t, point = origin + direction * t };
                }
            }
            return found;
        }

        static List<Collider> ActiveColliders()
        {
            var list = new List<Collider>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.HasShape) list.Add(c);
            return list;
        }

        // ---- trigger pass, run on EngineLoop.OnFixedStep ----
        static bool hooked;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            EngineLoop.OnFixedStep += Step;
        }

        /// <summary>One trigger pass: Enter for pairs that start to overlap, Stay for pairs that keep overlapping,
        /// Exit for pairs that stop overlapping while both colliders are still live and enabled (as in Unity,
        /// a collider that is disabled, deactivated or destroyed gets no Exit).</summary>
        public static void Step()
        {
            var cols = ActiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            var shapes = new Shape[cols.Count];
            for (int i = 0; i < cols.Count; i++) shapes[i] = cols[i].Shape();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (!cols[i].isTrigger && !cols[j].isTrigger) continue;
                    if (cols[i].gameObject == cols[j].gameObject) continue;
                    if (Shape.Overlap(shapes[i], shapes[j])) now.Add((cols[i], cols[j]));
                }
            var live = new HashSet<Collider>(cols);
            foreach (var p in touching)
                if (!now.Contains(p) && !now.Contains((p.Item2, p.Item1)) && live.Contains(p.Item1) && live.Contains(p.Item2))
                    Send(p, "OnTriggerExit");
            var before = touching;
            touching = new HashSet<(Collider, Collider)>();
            foreach (var p in now)
            {
                bool was = before.Contains(p) || before.Contains((p.Item2, p.Item1));
                touching.Add(p);
                if (p.Item1 && p.Item2) Send(p, was ? "OnTriggerStay" : "OnTriggerEnter");
            }
        }

        // As Unity does, the message reaches every MonoBehaviour on each of the two objects, by method name.
        static void Send((Collider a, Collider b) p, string message)
        {
            p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
            if (p.a && p.b) p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>A collider's shape in world space: a rotated box, or a segment with a radius (a sphere when the
    /// segment is a point, else a capsule). Queries use the distance from a point to the shape, which is convex.</summary>
    internal struct Shape
    {
        public bool box;
        public Vector3 a, b;       // box: a = centre; segment: ends a, b
        public Quaternion rot;     // box rotation
        public Vector3 half;       // box half extents
        public float r;            // segment radius

        public float Distance(Vector3 p)
        {
            if (box)
            {
                Vector3 q = Quaternion.Inverse(rot) * (p - a);
                var d = new Vector3(Math.Max(Math.Abs(q.x) - half.x, 0), Math.Max(Math.Abs(q.y) - half.y, 0), Math.Max(Math.Abs(q.z) - half.z, 0));
                return d.magnitude;
            }
            return (p - Closest(p)).magnitude - r;
        }

        Vector3 Closest(Vector3 p)
        {
            Vector3 ab = b - a;
            float len2 = Vector3.Dot(ab, ab);
            return len2 < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
        }

        public Bounds WorldBounds()
        {
            if (!box) { var bd = new Bounds(a, Vector3.one * (2 * r)); bd.Encapsulate(new Bounds(b, Vector3.one * (2 * r))); return bd; }
            Vector3 ext = Vector3.zero;
            for (int i = 0; i < 8; i++)
            {
                Vector3 c = rot * new Vector3((i & 1) != 0 ? half.x : -half.x, (i & 2) != 0 ? half.y : -half.y, (i & 4) != 0 ? half.z : -half.z);
                ext = Vector3.Max(ext, new Vector3(Math.Abs(c.x), Math.Abs(c.y), Math.Abs(c.z)));
            }
            return new Bounds(a, ext * 2);
        }

        // Bounding sphere: centre and radius.
        Vector3 Centre => box ? a : (a + b) * 0.5f;
        float Radius => box ? half.magnitude : (b - a).magnitude * 0.5f + r;

        /// <summary>Two boxes are tested by their world-aligned bounds (exact when neither is rotated);
        /// otherwise the least distance from the other shape to a point of the segment, against its radius.</summary>
        public static bool Overlap(Shape s, Shape o)
        {
            if (s.box && o.box) return s.WorldBounds().Intersects(o.WorldBounds());
            if (s.box) { var t = s; s = o; o = t; }
            if ((s.Centre - o.Centre).magnitude > s.Radius + o.Radius) return false;
            Shape seg = s, other = o;
            float best = Minimise(u => other.Distance(Vector3.LerpUnclamped(seg.a, seg.b, u)), 0, 1, out _);
            return best <= s.r;
        }

        /// <summary>First point along the ray, within maxDistance, where the shape's surface is met.</summary>
        public bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, out float t)
        {
            t = 0;
            Vector3 oc = Centre - origin;
            float tc = Vector3.Dot(oc, dir), R = Radius;
            float miss2 = oc.sqrMagnitude - tc * tc;
            if (miss2 > R * R * 1.0001f + 1e-6f) return false;
            float t0 = Math.Max(0, tc - R - 1e-3f), t1 = Math.Min(maxDistance, tc + R + 1e-3f);
            if (t1 < t0) return false;
            Shape me = this;
            Func<float, float> f = x => me.Distance(origin + dir * x);
            if (f(0) <= 0) return false;
            float tmin;
            if (Minimise(f, t0, t1, out tmin) > 1e-4f) return false;
            float lo = t0, hi = tmin;
            if (f(lo) <= 0) { t = lo; return true; }
            for (int i = 0; i < 60; i++) { float m = (lo + hi) * 0.5f; if (f(m) > 0) lo = m; else hi = m; }
            t = hi;
            return t <= maxDistance;
        }

        // Ternary search for the least value of a convex function on [lo, hi].
        static float Minimise(Func<float, float> f, float lo, float hi, out float at)
        {
            for (int i = 0; i < 80 && hi - lo > 1e-6f; i++)
            {
                float m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
                if (f(m1) <= f(m2)) hi = m2; else lo = m1;
            }
            at = (lo + hi) * 0.5f;
            return f(at);
        }
    }
}
