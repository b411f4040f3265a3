// Stand-in for the Unity engine, which cannot run here: simple physics with axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        internal Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        /// <summary>
        /// Fixed in this stub: "Ground" is layer 8 and any other name is -1, unlike Unity, which
        /// looks the name up in the project's layer settings.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "Ground" ? 8 : -1;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Rigidbody body, BoxCollider other)> touching = new HashSet<(Rigidbody, BoxCollider)>();

        internal static IEnumerable<BoxCollider> Boxes(int layerMask) =>
            GameObject.all.Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null && (layerMask & 1 << b.gameObject.layer) != 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (var box in Boxes(layerMask))
            {
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = Axis(origin, i), v = Axis(d, i), lo = Axis(box.min, i), hi = Axis(box.max, i);
                    if (v == 0)
                    {
                        if (o < lo || o > hi) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near > 0 && near < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { distance = near, point = origin + d * near };
                }
            }
            return hitInfo.distance <= maxDistance;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        static Vector3 Overlap(BoxCollider a, BoxCollider b) => new Vector3(
            Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x),
            Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y),
            Math.Min(a.max.z, b.max.z) - Math.Max(a.min.z, b.min.z));

        internal static void Step(float dt)
        {
            foreach (var body2D in GameObject.all.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                // 2D bodies move only by their velocity here, with no gravity, unlike Unity, where
                // a dynamic Rigidbody2D has a gravity scale of 1.
                body2D.transform.position += new Vector3(body2D.velocity.x, body2D.velocity.y, 0) * dt;
            }
            var now = new HashSet<(Rigidbody, BoxCollider)>();
            foreach (var body in GameObject.all.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
            {
                if (body.useGravity) body.velocity += gravity * dt;
                body.transform.position += body.velocity * dt;
                var own = body.GetComponent<BoxCollider>();
                if (own == null) continue;
                foreach (var other in Boxes(~0).Where(b => b != own))
                {
                    Vector3 o = Overlap(own, other);
                    float least = Math.Min(o.x, Math.Min(o.y, o.z));
                    if (least < -0.001f) continue;
                    now.Add((body, other));
                    if (least <= 0) continue;
                    // Push out along the axis of least overlap, and stop the motion along it.
                    int axis = o.x < o.y && o.x < o.z ? 0 : o.y < o.z ? 1 : 2;
                    float sign = Axis(own.transform.position - other.transform.position, axis) < 0 ? -1 : 1;
                    Vector3 push = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
                    body.transform.position += push * (Axis(o, axis) * sign);
                    body.velocity -= push * Axis(body.velocity, axis);
                }
            }
            foreach (var (body, other) in now.Except(touching).ToList())
            {
                Message(body, other, "OnCollisionEnter");
            }
            foreach (var (body, other) in touching.Except(now).ToList())
            {
                Message(body, other, "OnCollisionExit");
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Message(Rigidbody body, BoxCollider other, string message)
        {
            foreach (var b in body.gameObject.components.OfType<MonoBehaviour>())
            {
                b.Send(message, new Collision { gameObject = other.gameObject });
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // Counts the boxes on the filter's layers that the body's own box, swept by distance along
        // direction in the XY plane, would meet.
        public int Cast(Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance)
        {
            var own = GetComponent<BoxCollider>();
            Vector2 d = direction.normalized * distance;
            Vector3 min = own.min + new Vector3(Math.Min(d.x, 0), Math.Min(d.y, 0), 0);
            Vector3 max = own.max + new Vector3(Math.Max(d.x, 0), Math.Max(d.y, 0), 0);
            int count = Physics.Boxes(contactFilter.useLayerMask ? contactFilter.layerMask : ~0)
                .Count(b => b != own && b.min.x < max.x && b.max.x > min.x && b.min.y < max.y && b.max.y > min.y);
            // The results array is never written in this stub, unlike Unity, which fills one
            // RaycastHit2D per counted hit.
            return Math.Min(count, results.Length);
        }
    }

    public struct ContactFilter2D
    {
        public LayerMask layerMask;
        public bool useLayerMask;
    }

    public struct RaycastHit2D { }
}
