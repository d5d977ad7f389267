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

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // The mass is 1: a force or an acceleration acts over the step, an impulse or a velocity
            // change at once.
            velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force;
        }
    }

    // An axis-aligned box in world space.
    public struct Bounds
    {
        public Vector3 min, max;
        public Vector3 center => (min + max) / 2;
        public override string ToString() => $"Center: {center}, Extents: {(max - min) / 2}";
    }

    public abstract class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                var b = new Bounds { min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue, float.MinValue) };
                for (int i = 0; i < 8; i++)
                {
                    var corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    var p = transform.TransformPoint(corner);
                    b.min = Vector3.Min(b.min, p);
                    b.max = Vector3.Max(b.max, p);
                }
                return b;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius()
        {
            var s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        public override Bounds bounds
        {
            get
            {
                var c = transform.TransformPoint(center);
                var r = new Vector3(WorldRadius(), WorldRadius(), WorldRadius());
                return new Bounds { min = c - r, max = c + r };
            }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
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

        static bool Alive(Collider c) => c && c.enabled;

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
                return Vector3.Distance(sa.bounds.center, sb.bounds.center) <= sa.WorldRadius() + sb.WorldRadius();
            }
            Bounds ba = a.bounds, bb = b.bounds;
            if (a is BoxCollider && b is BoxCollider)
            {
                return ba.min.x <= bb.max.x && ba.max.x >= bb.min.x && ba.min.y <= bb.max.y && ba.max.y >= bb.min.y && ba.min.z <= bb.max.z && ba.max.z >= bb.min.z;
            }
            var sphere = a as SphereCollider ?? (SphereCollider)b;
            var box = a is BoxCollider ? ba : bb;
            var closest = Vector3.Max(box.min, Vector3.Min(box.max, sphere.bounds.center));
            return Vector3.Distance(closest, sphere.bounds.center) <= sphere.WorldRadius();
        }
    }
}
