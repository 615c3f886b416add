// Stands in for the Unity engine: colliders, rigidbodies and the physics queries (Raycast, OverlapSphere) against the colliders' axis-aligned bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        private static float[] A(Vector3 v)
        {
            return new float[] { v.x, v.y, v.z };
        }

        // Slab test: distance along the ray to the box, 0 when the origin is inside.
        public bool IntersectRay(Ray ray, out float distance)
        {
            float[] o = A(ray.origin), d = A(ray.direction), lo = A(min), hi = A(max);
            float near = 0f, far = float.PositiveInfinity;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }

        public bool Intersects(Bounds b)
        {
            Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
            return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
        }

        public float SqrDistance(Vector3 point)
        {
            float[] p = A(point), lo = A(min), hi = A(max);
            float sum = 0f;
            for (int i = 0; i < 3; i++)
            {
                float d = Mathf.Max(Mathf.Max(lo[i] - p[i], 0f), p[i] - hi[i]);
                sum += d * d;
            }
            return sum;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        protected abstract Vector3 LocalSize { get; }

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, l = LocalSize;
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x * l.x), Mathf.Abs(s.y * l.y), Mathf.Abs(s.z * l.z)));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        protected override Vector3 LocalSize { get { return size; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        protected override Vector3 LocalSize
        {
            get
            {
                float d = radius * 2f, h = Mathf.Max(height, d);
                return new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        private static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject go in Host.AllObjects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (c.enabled)
                    {
                        yield return c;
                    }
                }
            }
        }

        private static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask))
            {
                float d;
                if (c.bounds.IntersectRay(ray, out d) && d <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // After FixedUpdate: OnTriggerEnter/OnTriggerExit to both objects of each pair of overlapping
        // colliders where one is a trigger and one object has a Rigidbody.
        internal static void Triggers()
        {
            List<Collider> all = new List<Collider>(Colliders(-1));
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.bounds.Intersects(b.bounds))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var p in now)
            {
                if (!touching.Contains(p))
                {
                    SendTrigger(p.Item1, p.Item2, "OnTriggerEnter");
                }
            }
            foreach (var p in touching)
            {
                if (!now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2))
                {
                    SendTrigger(p.Item1, p.Item2, "OnTriggerExit");
                }
            }
            touching = now;
        }

        private static void SendTrigger(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour>())
            {
                m.Call(message, b, true);
            }
            foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour>())
            {
                m.Call(message, a, true);
            }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Colliders(layerMask))
            {
                if (c.bounds.SqrDistance(position) <= radius * radius)
                {
                    list.Add(c);
                }
            }
            return list.ToArray();
        }
    }
}
