// Stand-in for the Unity engine: rigid bodies and axis-aligned box colliders, the physics step
// with its contact messages, Raycast, OverlapBox and layers. No real physics engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        FreezePositionZ = 8
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public struct Bounds
    {
        public Vector3 extents;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Bounds bounds
        {
            get { return new Bounds { extents = Size() / 2f }; }
        }

        internal virtual Vector3 Size()
        {
            return Vector3.zero;
        }

        internal bool Live
        {
            get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy; }
        }

        // A Rigidbody on this object or one of its ancestors.
        internal bool HasBody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.gameObject.GetComponent<Rigidbody>() != null)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }

    // Axis-aligned: centred on the object, size times the scales down the hierarchy.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override Vector3 Size()
        {
            Vector3 scale = transform.lossyScale;
            return new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z);
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct LayerMask
    {
        static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "Water", 4 } };
        static int nextLayer = 8;

        // Any other name gets the next free layer from 8 on first use.
        public static int NameToLayer(string layerName)
        {
            if (!layers.TryGetValue(layerName, out int layer))
            {
                layer = nextLayer++;
                layers[layerName] = layer;
            }
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                mask |= 1 << NameToLayer(layerName);
            }
            return mask;
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            contacts.Clear();
        }

        static List<Collider> Colliders()
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in Engine.scene)
            {
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.Live)
                    {
                        found.Add(col);
                    }
                }
            }
            return found;
        }

        // One the ancestor of the other, or both shots of the same shooter (the nearest ancestor
        // with a Rigidbody), such as Aquamentus's three fireballs.
        static bool Related(Collider a, Collider b)
        {
            Transform shooter = Shooter(a);
            return a.transform.IsAncestorOf(b.transform) || b.transform.IsAncestorOf(a.transform) || (shooter != null && shooter == Shooter(b));
        }

        static Transform Shooter(Collider c)
        {
            for (Transform t = c.transform.parent; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent<Rigidbody>() != null)
                {
                    return t;
                }
            }
            return null;
        }

        // Per-axis gap between two boxes: negative when they overlap on that axis.
        static Vector3 Gap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 half = (a.Size() + b.Size()) / 2f;
            return new Vector3(Math.Abs(d.x) - half.x, Math.Abs(d.y) - half.y, Math.Abs(d.z) - half.z);
        }

        internal static void Step()
        {
            List<Collider> colliders = Colliders();
            foreach (GameObject go in Engine.scene.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic || !go.activeInHierarchy)
                {
                    continue;
                }
                if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0)
                {
                    body.velocity.z = 0f;
                }
                if (body.velocity == Vector3.zero)
                {
                    continue;
                }
                go.transform.position += body.velocity * Time.deltaTime;
                PushOut(body, colliders);
            }

            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            colliders = Colliders();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    Vector3 gap = Gap(a, b);
                    bool touching = gap.x <= 0.01f && gap.y <= 0.01f && gap.z <= 0.01f;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (touching && a.gameObject != b.gameObject && (a.HasBody || b.HasBody) && (trigger || !Related(a, b)))
                    {
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                    }
                }
            }
            HashSet<(Collider, Collider)> before = contacts;
            contacts = now;
            // Stay follows Enter in the step a contact begins, and comes in every step after.
            foreach ((Collider a, Collider b) in now)
            {
                if (!before.Contains((a, b)))
                {
                    Contact(a, b, "Enter");
                }
                Contact(a, b, "Stay");
            }
            foreach ((Collider a, Collider b) in before)
            {
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a.Live && b.Live)
                {
                    Contact(a, b, "Exit");
                }
            }
        }

        static void Contact(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendToAll(a.gameObject, "OnTrigger" + phase, b);
                Engine.SendToAll(b.gameObject, "OnTrigger" + phase, a);
            }
            else if (phase != "Exit")
            {
                Engine.SendToAll(a.gameObject, "OnCollision" + phase, new Collision { gameObject = b.gameObject });
                Engine.SendToAll(b.gameObject, "OnCollision" + phase, new Collision { gameObject = a.gameObject });
            }
        }

        // A moving body is pushed out of static solids (no Rigidbody above them) along the
        // shorter of x and y, to touching; the game lies in the x-y plane.
        static void PushOut(Rigidbody body, List<Collider> colliders)
        {
            foreach (Component c in body.gameObject.components)
            {
                if (!(c is Collider own) || !own.Live || own.isTrigger)
                {
                    continue;
                }
                foreach (Collider other in colliders)
                {
                    if (other.isTrigger || !other.Live || other.gameObject == body.gameObject || other.HasBody || Related(own, other))
                    {
                        continue;
                    }
                    Vector3 gap = Gap(own, other);
                    if (gap.x >= 0f || gap.y >= 0f || gap.z >= 0f)
                    {
                        continue;
                    }
                    Vector3 d = own.transform.position - other.transform.position;
                    if (gap.x > gap.y)
                    {
                        float side = d.x != 0f ? Math.Sign(d.x) : -Math.Sign(body.velocity.x);
                        body.transform.position += new Vector3(-gap.x * side, 0f, 0f);
                    }
                    else
                    {
                        float side = d.y != 0f ? Math.Sign(d.y) : -Math.Sign(body.velocity.y);
                        body.transform.position += new Vector3(0f, -gap.y * side, 0f);
                    }
                }
            }
        }

        // Hits colliders in the mask within the distance, triggers included, but not a box that
        // holds the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            if (direction == Vector3.zero)
            {
                return false;
            }
            Vector3 dir = direction.normalized;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 centre = c.transform.position;
                Vector3 half = c.Size() / 2f;
                float[] o = { origin.x - centre.x, origin.y - centre.y, origin.z - centre.z };
                float[] d = { dir.x, dir.y, dir.z };
                float[] h = { half.x, half.y, half.z };
                if (Math.Abs(o[0]) <= h[0] && Math.Abs(o[1]) <= h[1] && Math.Abs(o[2]) <= h[2])
                {
                    continue;
                }
                float near = 0f;
                float far = maxDistance;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    if (Math.Abs(d[axis]) < 1e-7f)
                    {
                        hit = Math.Abs(o[axis]) <= h[axis];
                        continue;
                    }
                    float t1 = (-h[axis] - o[axis]) / d[axis];
                    float t2 = (h[axis] - o[axis]) / d[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    hit = near <= far;
                }
                if (hit)
                {
                    return true;
                }
            }
            return false;
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = -1)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 d = c.transform.position - center;
                Vector3 half = c.Size() / 2f;
                if (Math.Abs(d.x) <= half.x + halfExtents.x && Math.Abs(d.y) <= half.y + halfExtents.y && Math.Abs(d.z) <= half.z + halfExtents.z)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }
    }
}
