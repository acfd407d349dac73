// A plain stand-in for the Unity engine: box colliders, rays, rigid bodies that move and stop
// against solid colliders, and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        // World bounds, the box turned with its object.
        internal (Vector3 min, Vector3 max) Bounds()
        {
            var rotation = transform.rotation;
            var mid = transform.position + rotation * center;
            var ext = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                var half = Vector3.zero;
                half[axis] = size[axis] / 2;
                var turned = rotation * half;
                for (int k = 0; k < 3; k++) ext[k] += Math.Abs(turned[k]);
            }
            return (mid - ext, mid + ext);
        }

        internal bool Overlaps(BoxCollider other)
        {
            // Both boxes are compared as the axis-aligned boxes that hold them after turning, so
            // turned boxes can overlap here where Unity, which tests the turned boxes themselves,
            // finds no contact.
            var (a0, a1) = Bounds();
            var (b0, b1) = other.Bounds();
            for (int k = 0; k < 3; k++)
                if (a1[k] <= b0[k] + 1e-4f || b1[k] <= a0[k] + 1e-4f) return false;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1, drag;
        public Vector3 velocity;

        public void AddForce(Vector3 force) => velocity += force * (Engine.FixedStep / mass);
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };
    }

    public static class Physics
    {
        const int IgnoreRaycastLayer = 2;

        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static Vector3 gravity { get; set; }

        internal static void Reset()
        {
            touching.Clear();
            gravity = new Vector3(0, -9.81f, 0);
        }

        static List<BoxCollider> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<BoxCollider>()).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Raycast(origin, direction, out hitInfo, float.PositiveInfinity, ~(1 << IgnoreRaycastLayer));

        // The nearest box on a layer in the mask; a box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var dir = direction.normalized;
            var best = float.PositiveInfinity;
            foreach (var box in Colliders())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                // The ray meets the axis-aligned box that holds the turned box, so a rotated box
                // can be hit in corners it does not fill, unlike Unity, which tests the turned box
                // itself.
                var (min, max) = box.Bounds();
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                bool inside = true;
                for (int k = 0; k < 3 && near <= far; k++)
                {
                    inside &= origin[k] > min[k] && origin[k] < max[k];
                    if (Math.Abs(dir[k]) < 1e-7f)
                    {
                        if (origin[k] < min[k] || origin[k] > max[k]) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (min[k] - origin[k]) / dir[k], t2 = (max[k] - origin[k]) / dir[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far || near < 0 || near > maxDistance || near >= best) continue;
                best = near;
                hitInfo = new RaycastHit { transform = box.transform };
            }
            return best < float.PositiveInfinity;
        }

        // Moves an object axis by axis; an axis is undone where the move makes its solid box enter
        // another solid box. Returns the axes that were stopped.
        internal static bool[] Move(GameObject go, Vector3 delta)
        {
            var stopped = new bool[3];
            var own = go.components.OfType<BoxCollider>().Where(c => !c.isTrigger).ToList();
            var others = Colliders().Where(c => !c.isTrigger && !c.transform.Tree().Contains(go.transform)
                && !go.transform.Tree().Contains(c.transform)).ToList();
            for (int k = 0; k < 3; k++)
            {
                if (delta[k] == 0) continue;
                var before = others.Where(o => own.Any(c => c.Overlaps(o))).ToList();
                var p = go.transform.position;
                p[k] += delta[k];
                go.transform.position = p;
                if (others.Except(before).Any(o => own.Any(c => c.Overlaps(o))))
                {
                    p[k] -= delta[k];
                    go.transform.position = p;
                    stopped[k] = true;
                }
            }
            return stopped;
        }

        internal static void Step(float dt)
        {
            foreach (var body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (body.destroyed) continue;
                body.velocity += gravity * dt;
                body.velocity *= Math.Max(0, 1 - body.drag * dt);
                // A blocked axis only loses its velocity here, while Unity also sends
                // OnCollisionEnter, OnCollisionStay and OnCollisionExit to the scripts.
                var stopped = Move(body.gameObject, body.velocity * dt);
                for (int k = 0; k < 3; k++)
                    if (stopped[k])
                    {
                        var v = body.velocity;
                        v[k] = 0;
                        body.velocity = v;
                    }
            }
            Triggers();
        }

        // OnTriggerEnter, OnTriggerStay and OnTriggerExit reach the scripts of both objects.
        static void Triggers()
        {
            var boxes = Colliders();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            // Pairs are found with no Rigidbody on either object here, while Unity sends trigger
            // messages only when at least one of the two has a Rigidbody.
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].gameObject != boxes[j].gameObject
                        && boxes[i].Overlaps(boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
                if (boxes.Contains(pair.Item1) && boxes.Contains(pair.Item2)) Tell(pair, "OnTriggerExit");
            foreach (var pair in now) Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell((BoxCollider a, BoxCollider b) pair, string message)
        {
            if (pair.a.destroyed || pair.b.destroyed) return;
            foreach (var s in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(s, message, pair.b);
            foreach (var s in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(s, message, pair.a);
        }
    }
}
