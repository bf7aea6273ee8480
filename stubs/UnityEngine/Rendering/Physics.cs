// Stand-in for UnityEngine.Physics, Collider, BoxCollider and RaycastHit (Unity engine): no physics
// world; Physics.Raycast tests the ray against the world-space bounding boxes of the enabled colliders of active objects.
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // Local box of the collider; a plain Collider has none.
        internal virtual bool LocalBox(out Vector3 center, out Vector3 size)
        {
            center = size = Vector3.zero;
            return false;
        }

        public Bounds bounds
        {
            get
            {
                Vector3 c, s;
                if (!LocalBox(out c, out s)) return new Bounds(transform.position, Vector3.zero);
                var b = new Bounds(transform.TransformPoint(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(c + Vector3.Scale(s * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
                return b;
            }
        }
    }

    public class BoxCollider : Collider
    {
        Vector3? m_Center, m_Size;

        public Vector3 center { get { Fit(); return m_Center.Value; } set { Fit(); m_Center = value; } }
        public Vector3 size { get { Fit(); return m_Size.Value; } set { Fit(); m_Size = value; } }

        // As Unity does when a box collider is added: it fits the sprite or mesh already on the object, else a unit cube.
        void Fit()
        {
            if (m_Size.HasValue) return;
            Bounds b = new Bounds(Vector3.zero, Vector3.one);
            var sr = GetComponent<SpriteRenderer>();
            var mf = GetComponent<MeshFilter>();
            if (sr != null && sr.sprite != null) b = sr.sprite.bounds;
            else if (mf != null && mf.sharedMesh != null && mf.sharedMesh.vertexCount > 0) b = mf.sharedMesh.bounds;
            m_Center = b.center;
            m_Size = b.size;
        }

        internal override bool LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
            return true;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = Mathf.Infinity };
            bool any = false;
            foreach (var col in Object.FindObjectsOfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 c, s;
                // Colliders without a local box, meaning anything but BoxCollider here, are never
                // hit, whereas in Unity every collider shape takes part.
                if (!col.LocalBox(out c, out s)) continue;
                float t;
                Vector3 normal;
                // The box tested is the axis-aligned bounds around the collider's transformed box,
                // so a rotated collider can be hit where Unity's exact oriented-box test would
                // miss.
                if (HitBox(ray, col.bounds, out t, out normal) && t <= maxDistance && t < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { point = ray.GetPoint(t), normal = normal, distance = t, collider = col };
                    any = true;
                }
            }
            return any;
        }

        // Slab test; a ray that starts inside the box does not hit it (as with Unity's colliders).
        static bool HitBox(Ray ray, Bounds b, out float tEnter, out Vector3 normal)
        {
            tEnter = float.NegativeInfinity;
            normal = Vector3.zero;
            float tExit = float.PositiveInfinity;
            Vector3 o = ray.origin, d = ray.direction, min = b.min, max = b.max;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                if (Mathf.Abs(da) < 1e-8f)
                {
                    if (oa < lo || oa > hi) return false;
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                float sign = -1f;
                if (t1 > t2)
                {
                    float tmp = t1; t1 = t2; t2 = tmp;
                    sign = 1f;
                }
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
                }
                tExit = Mathf.Min(tExit, t2);
            }
            return tEnter >= 0f && tEnter <= tExit;
        }
    }
}
