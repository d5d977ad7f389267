// Stand-in for Unity's physics, kept plain: no gravity and no collision response. Rigidbodies move
// by their velocity (slowed by drag); enabled colliders overlap-tested in world space send
// OnTriggerEnter/Stay/Exit or OnCollisionEnter, only where one side has a Rigidbody and never
// between two colliders of the same Rigidbody.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public float mass = 1f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.deltaTime / mass); break;
                case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }

    public abstract class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal (Vector3 min, Vector3 max) WorldBounds()
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                var p = transform.TransformPoint(corner);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            return (min, max);
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal (Vector3 center, float radius) WorldSphere()
        {
            var s = transform.lossyScale;
            return (transform.TransformPoint(center), radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))));
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    internal static class Physics
    {
        static Dictionary<(int, int), (Collider a, Collider b, bool trigger)> s_touching = new Dictionary<(int, int), (Collider, Collider, bool)>();

        internal static void Reset() => s_touching.Clear();

        internal static void Step()
        {
            foreach (var body in World.Components<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
                body.velocity *= Math.Max(0f, 1f - body.drag * Time.deltaTime);
            }

            var colliders = World.Components<Collider>().Where(c => c.enabled).ToList();
            var now = new Dictionary<(int, int), (Collider a, Collider b, bool trigger)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb) || !Overlap(a, b))
                    {
                        continue;
                    }
                    now[(a.m_id, b.m_id)] = (a, b, a.isTrigger || b.isTrigger);
                }
            }

            var before = s_touching;
            s_touching = now;
            foreach (var (key, pair) in now)
            {
                bool entered = !before.ContainsKey(key);
                if (!pair.trigger)
                {
                    if (entered)
                    {
                        Send(pair.a, "OnCollisionEnter", new Collision { collider = pair.b });
                        Send(pair.b, "OnCollisionEnter", new Collision { collider = pair.a });
                    }
                    continue;
                }
                if (entered)
                {
                    Send(pair.a, "OnTriggerEnter", pair.b);
                    Send(pair.b, "OnTriggerEnter", pair.a);
                }
                Send(pair.a, "OnTriggerStay", pair.b);
                Send(pair.b, "OnTriggerStay", pair.a);
            }
            // As Unity: a collider destroyed or disabled while touching sends no exit.
            foreach (var (key, pair) in before)
            {
                if (!now.ContainsKey(key) && pair.trigger && Alive(pair.a) && Alive(pair.b))
                {
                    Send(pair.a, "OnTriggerExit", pair.b);
                    Send(pair.b, "OnTriggerExit", pair.a);
                }
            }
        }

        static bool Alive(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

        // Messages go to every script on the collider's own object, disabled ones too.
        static void Send(Collider target, string message, object arg)
        {
            if (!target)
            {
                return;
            }
            foreach (var script in target.gameObject.m_components.OfType<MonoBehaviour>().ToList())
            {
                Loop.Call(script, message, arg, true);
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
            {
                var (ca, ra) = sa.WorldSphere();
                var (cb, rb) = sb.WorldSphere();
                return Vector3.Distance(ca, cb) <= ra + rb;
            }
            if (a is BoxCollider ba && b is BoxCollider bb)
            {
                var (minA, maxA) = ba.WorldBounds();
                var (minB, maxB) = bb.WorldBounds();
                return minA.x <= maxB.x && maxA.x >= minB.x && minA.y <= maxB.y && maxA.y >= minB.y && minA.z <= maxB.z && maxA.z >= minB.z;
            }
            var sphere = (a as SphereCollider ?? b as SphereCollider).WorldSphere();
            var (min, max) = (a as BoxCollider ?? b as BoxCollider).WorldBounds();
            var closest = Vector3.Max(min, Vector3.Min(max, sphere.center));
            return Vector3.Distance(closest, sphere.center) <= sphere.radius;
        }
    }
}
