// Stand-in for the Unity engine's physics, reduced to what the scripts rest on: every collider is its
// bounding sphere; when two active colliders start to overlap they get OnTriggerEnter (one is a trigger)
// or OnCollisionEnter, and raycasts hit those spheres, nearest first. Rigidbodies only keep their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual float LocalRadius { get { return 0.5f; } }

        internal Vector3 WorldCenter { get { return transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, LocalCenter); } }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return LocalRadius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override float LocalRadius { get { return radius; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override float LocalRadius { get { return size.magnitude * 0.5f; } }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezeRotation = 112,
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public Vector3 velocity { get; set; }

        /// <summary>Kept as a change of velocity (unit mass); nothing integrates it.</summary>
        public void AddForce(Vector3 force) { velocity = velocity + force * Time.deltaTime; }
    }

    public class Collision
    {
        readonly Collider other;

        internal Collision(Collider other) { this.other = other; }

        public Collider collider { get { return other; } }
        public GameObject gameObject { get { return other.gameObject; } }
        public Transform transform { get { return other.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class LayerMask
    {
        static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
        }

        /// <summary>Host: names a user layer, as the project's tag manager does.</summary>
        public static void DefineLayer(int layer, string name) { names[layer] = name; }

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Physics
    {
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<long> touching = new HashSet<long>();

        /// <summary>As the project's collision matrix: two layers whose objects never touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        static List<Collider> Active()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    var col = c as Collider;
                    if (col != null && col.enabled && !col.isDestroyed) list.Add(col);
                }
            }
            return list;
        }

        static long Key(Collider a, Collider b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
        }

        internal static void Step()
        {
            List<Collider> cols = Active();
            var now = new HashSet<long>();
            var entered = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject) continue;
                    int la = a.gameObject.layer, lb = b.gameObject.layer;
                    if (la >= 0 && la < 32 && lb >= 0 && lb < 32 && ignored[la, lb]) continue;
                    float r = a.WorldRadius + b.WorldRadius;
                    if ((a.WorldCenter - b.WorldCenter).sqrMagnitude > r * r) continue;
                    long key = Key(a, b);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }
            touching = now;
            foreach (KeyValuePair<Collider, Collider> p in entered)
            {
                bool trigger = p.Key.isTrigger || p.Value.isTrigger;
                Contact(p.Key, p.Value, trigger);
                Contact(p.Value, p.Key, trigger);
            }
        }

        static void Contact(Collider self, Collider other, bool trigger)
        {
            if (self.isDestroyed || other.isDestroyed) return;
            string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
            object arg = trigger ? (object)other : new Collision(other);
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour && !c.isDestroyed && Engine.HasMethod(c, message)) Engine.Invoke(c, message, arg, true);
            }
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray.origin, ray.direction, maxDistance); }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(origin, direction, Mathf.Infinity); }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            direction.Normalize();
            var hits = new List<RaycastHit>();
            foreach (Collider c in Active())
            {
                if (c.gameObject.layer == 2) continue;
                Vector3 toCenter = c.WorldCenter - origin;
                float r = c.WorldRadius;
                if (toCenter.sqrMagnitude <= r * r) continue;
                float along = Vector3.Dot(toCenter, direction);
                float d2 = toCenter.sqrMagnitude - along * along;
                if (along < 0f || d2 > r * r) continue;
                float dist = along - (float)Math.Sqrt(r * r - d2);
                if (dist > maxDistance) continue;
                hits.Add(new RaycastHit { point = origin + direction * dist, distance = dist, collider = c });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }
    }
}
