// Stand-in for Unity's physics queries: Collider, BoxCollider, SphereCollider, Physics (ray casts, trigger enter/exit), Ray, RaycastHit, Plane, LayerMask. No physics engine: rays are tested against box and sphere shapes, triggers by overlapping world bounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;
        private bool m_IsTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        // Distance along the ray (direction of unit length) where it enters the shape; false when the
        // shape is missed, lies behind, or holds the origin (Unity does not report those).
        internal virtual bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
        {
            // Any collider type without an override here, such as a capsule or mesh collider, is
            // never hit by a ray in this stub, unlike Unity, which casts against every collider
            // shape.
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }

        // Axis-aligned box in world space around the shape.
        internal virtual void GetWorldBounds(out Vector3 min, out Vector3 max)
        {
            // For such collider types the bounds shrink to the transform's position in this stub,
            // so they overlap a trigger only when that point lies inside its box, unlike Unity,
            // which uses the collider's real shape.
            min = transform.position;
            max = min;
        }
    }

    public class BoxCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private Vector3 m_Size = new Vector3(1f, 1f, 1f);

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Transform t = transform;
            // The transform is affine, so a point at distance d along the world ray maps to the same
            // parameter d along the local ray.
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            float[] oa = { o.x, o.y, o.z };
            float[] da = { d.x, d.y, d.z };
            float[] ca = { m_Center.x, m_Center.y, m_Center.z };
            float[] ha = { Mathf.Abs(m_Size.x) * 0.5f, Mathf.Abs(m_Size.y) * 0.5f, Mathf.Abs(m_Size.z) * 0.5f };
            float tNear = float.NegativeInfinity;
            float tFar = float.PositiveInfinity;
            int axis = 0;
            float side = 0f;
            for (int i = 0; i < 3; i++)
            {
                float lo = ca[i] - ha[i];
                float hi = ca[i] + ha[i];
                if (da[i] == 0f)
                {
                    if (oa[i] < lo || oa[i] > hi)
                        return false;
                    continue;
                }
                float t1 = (lo - oa[i]) / da[i];
                float t2 = (hi - oa[i]) / da[i];
                float s = -1f;
                if (t1 > t2)
                {
                    float tmp = t1; t1 = t2; t2 = tmp;
                    s = 1f;
                }
                if (t1 > tNear)
                {
                    tNear = t1;
                    axis = i;
                    side = s;
                }
                if (t2 < tFar)
                    tFar = t2;
            }
            if (tNear > tFar || tNear <= 0f)
                return false;
            distance = tNear;
            Vector3 scale = t.lossyScale;
            float[] sa = { scale.x, scale.y, scale.z };
            float[] n = { 0f, 0f, 0f };
            n[axis] = sa[axis] < 0f ? -side : side;
            normal = t.TransformDirection(new Vector3(n[0], n[1], n[2])).normalized;
            return true;
        }

        internal override void GetWorldBounds(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 c = t.TransformPoint(m_Center);
            Vector3 s = t.lossyScale;
            Vector3 ax = t.right * (Mathf.Abs(m_Size.x * s.x) * 0.5f);
            Vector3 ay = t.up * (Mathf.Abs(m_Size.y * s.y) * 0.5f);
            Vector3 az = t.forward * (Mathf.Abs(m_Size.z * s.z) * 0.5f);
            Vector3 e = new Vector3(
                Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            min = c - e;
            max = c + e;
        }
    }

    public class SphereCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private float m_Radius = 0.5f;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        private void WorldSphere(out Vector3 c, out float r)
        {
            Transform t = transform;
            c = t.TransformPoint(m_Center);
            Vector3 s = t.lossyScale;
            r = Mathf.Abs(m_Radius) * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }

        internal override bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 c;
            float r;
            WorldSphere(out c, out r);
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float cc = Vector3.Dot(oc, oc) - r * r;
            if (cc <= 0f)
                return false;
            float disc = b * b - cc;
            if (disc < 0f)
                return false;
            float t = -b - (float)System.Math.Sqrt(disc);
            if (t <= 0f)
                return false;
            distance = t;
            normal = (ray.GetPoint(t) - c).normalized;
            return true;
        }

        internal override void GetWorldBounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c;
            float r;
            WorldSphere(out c, out r);
            Vector3 e = new Vector3(r, r, r);
            min = c - e;
            max = c + e;
        }
    }

    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
            set { m_Direction = value.normalized; }
        }

        public Vector3 GetPoint(float distance)
        {
            return m_Origin + m_Direction * distance;
        }
    }

    public struct RaycastHit
    {
        private Collider m_Collider;
        private Vector3 m_Point;
        /// <summary>
        /// Stored for each hit but not exposed, unlike Unity, whose RaycastHit offers it as normal.
        /// </summary>
        private Vector3 m_Normal;
        private float m_Distance;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            m_Collider = collider;
            m_Point = point;
            m_Normal = normal;
            m_Distance = distance;
        }

        public Collider collider { get { return m_Collider; } }
        /// <summary>
        /// This stub always gives the collider's own transform, unlike Unity, which gives the
        /// transform of the attached Rigidbody when there is one and the collider's otherwise.
        /// </summary>
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Vector3 point { get { return m_Point; } }
        public float distance { get { return m_Distance; } }
    }

    public struct Plane
    {
        private Vector3 m_Normal;
        private float m_Distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal.normalized;
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal.normalized;
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        // enter is the distance along the ray to the plane; false when parallel or behind the origin.
        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, m_Normal);
            float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
            if (Mathf.Abs(vdot) < 1e-6f)
            {
                enter = 0f;
                return false;
            }
            enter = ndot / vdot;
            return enter > 0f;
        }
    }

    public struct LayerMask
    {
        // Unity's built-in layers plus the game's own (from its GetMask calls), from 8 upward.
        private static readonly string[] s_Names = BuildNames();

        private int m_Mask;

        private static string[] BuildNames()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "TreatTrigger";
            names[9] = "XRay";
            return names;
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.m_Mask = intVal;
            return mask;
        }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < s_Names.Length; i++)
            {
                if (s_Names[i] != null && s_Names[i] == layerName)
                    return i;
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1)
                    mask |= 1 << layer;
            }
            return mask;
        }
    }

    public static class Physics
    {
        // Every layer but "Ignore Raycast".
        internal const int DefaultRaycastLayers = ~(1 << 2);

        // Trigger pairs overlapping at the last Simulate, keyed by the two instance ids.
        private static Dictionary<long, Collider[]> s_Pairs = new Dictionary<long, Collider[]>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in Cast(ray, maxDistance, layerMask))
            {
                if (!found || hit.distance < hitInfo.distance)
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        // Hits in scene order, not sorted by distance.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray, maxDistance, layerMask).ToArray();
        }

        private static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider col in LiveColliders())
            {
                if (((1 << col.gameObject.layer) & layerMask) == 0)
                    continue;
                float distance;
                Vector3 normal;
                if (col.IntersectRay(ray, out distance, out normal) && distance <= maxDistance)
                    hits.Add(new RaycastHit(col, ray.GetPoint(distance), normal, distance));
            }
            return hits;
        }

        private static List<Collider> LiveColliders()
        {
            List<Collider> live = new List<Collider>();
            foreach (Collider col in Object.FindObjectsOfType<Collider>())
            {
                if (col != null && col.enabled && col.gameObject.activeInHierarchy)
                    live.Add(col);
            }
            return live;
        }

        /// <summary>
        /// Once per frame (Player.Step): pairs of live colliders, at least one a trigger, whose world
        /// bounds overlap. New pairs get OnTriggerEnter, pairs that stopped overlapping get
        /// OnTriggerExit, each side told about the other. As in Unity, a pair whose collider was
        /// disabled, deactivated or destroyed is dropped without OnTriggerExit.
        /// </summary>
        internal static void Simulate()
        {
            List<Collider> live = LiveColliders();
            int n = live.Count;
            Vector3[] mins = new Vector3[n];
            Vector3[] maxs = new Vector3[n];
            for (int i = 0; i < n; i++)
                live[i].GetWorldBounds(out mins[i], out maxs[i]);

            Dictionary<long, Collider[]> current = new Dictionary<long, Collider[]>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    // This stub needs no Rigidbody on either side, unlike Unity, which sends
                    // trigger messages only when at least one of the two colliders has a Rigidbody
                    // attached.
                    if (!a.isTrigger && !b.isTrigger)
                        continue;
                    if (a.gameObject == b.gameObject)
                        continue;
                    if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x ||
                        mins[i].y > maxs[j].y || mins[j].y > maxs[i].y ||
                        mins[i].z > maxs[j].z || mins[j].z > maxs[i].z)
                        continue;
                    int ia = a.GetInstanceID();
                    int ib = b.GetInstanceID();
                    if (ia > ib)
                    {
                        Collider tmp = a; a = b; b = tmp;
                        int t = ia; ia = ib; ib = t;
                    }
                    current[((long)ia << 32) | (uint)ib] = new Collider[] { a, b };
                }
            }

            List<Collider[]> entered = new List<Collider[]>();
            List<Collider[]> exited = new List<Collider[]>();
            foreach (KeyValuePair<long, Collider[]> pair in current)
            {
                if (!s_Pairs.ContainsKey(pair.Key))
                    entered.Add(pair.Value);
            }
            foreach (KeyValuePair<long, Collider[]> pair in s_Pairs)
            {
                if (!current.ContainsKey(pair.Key) && live.Contains(pair.Value[0]) && live.Contains(pair.Value[1]))
                    exited.Add(pair.Value);
            }
            s_Pairs = current;

            // This stub sends only enter and exit, unlike Unity, which also sends OnTriggerStay
            // every physics step while a pair keeps overlapping.
            foreach (Collider[] pair in exited)
                Send("OnTriggerExit", pair[0], pair[1]);
            foreach (Collider[] pair in entered)
                Send("OnTriggerEnter", pair[0], pair[1]);
        }

        private static void Send(string message, Collider a, Collider b)
        {
            // A receiver earlier in this frame's list may have destroyed either side.
            if (a == null || b == null)
                return;
            a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (a == null || b == null)
                return;
            b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        internal static void ResetState()
        {
            s_Pairs = new Dictionary<long, Collider[]>();
        }
    }
}
