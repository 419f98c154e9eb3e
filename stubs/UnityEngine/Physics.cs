// Stand-in for the Unity engine's physics (a plain stand-in, not PhysX): bodies move by the forces
// and torques added each fixed step, box colliders that overlap send the trigger and collision
// messages, and a line cast finds the nearest box it meets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotationX = 16, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
        public Vector3 velocity, angularVelocity;
        public RigidbodyConstraints constraints;
        Vector3 force, torque;

        public void AddForce(Vector3 f) => force += f;
        public void AddTorque(Vector3 t) => torque += t;
        public void AddForceAtPosition(Vector3 f, Vector3 position)
        {
            AddForce(f);
            AddTorque(Vector3.Cross(position - transform.position, f));
        }

        // The inertia about every axis is taken as the mass.
        internal void Step(float dt)
        {
            // No gravity is ever applied in this stub, unlike Unity, where a Rigidbody with its
            // default settings also accelerates by Physics.gravity each step; here only the forces
            // and torques added since the last step move the body.
            velocity = (velocity + force / mass * dt) * Math.Max(0, 1 - drag * dt);
            angularVelocity = (angularVelocity + torque / mass * dt) * Math.Max(0, 1 - angularDrag * dt);
            force = torque = Vector3.zero;
            if (constraints.HasFlag(RigidbodyConstraints.FreezePositionY)) velocity.y = 0;
            if (constraints.HasFlag(RigidbodyConstraints.FreezeRotationX)) angularVelocity.x = 0;
            if (constraints.HasFlag(RigidbodyConstraints.FreezeRotationZ)) angularVelocity.z = 0;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            transform.position += velocity * dt;
            float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;

        /// <summary>The Rigidbody on this object or its nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        /// <summary>
        /// Overlap tests use the world-aligned box that encloses the eight transformed corners. A
        /// rotated box therefore touches sooner than in Unity, which tests the box's true rotated
        /// shape. Linecast shares this difference.
        /// </summary>
        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
                min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y), Math.Min(min.z, corner.z));
                max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y), Math.Max(max.z, corner.z));
            }
            return (min, max);
        }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders() => Engine.objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();

        internal static void Step(float dt)
        {
            foreach (var rb in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList()) rb.Step(dt);
            var colliders = Colliders();
            var bounds = colliders.ToDictionary(c => c, c => c.Bounds());
            var touching = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    var (amin, amax) = bounds[a];
                    var (bmin, bmax) = bounds[b];
                    if (amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z)
                        touching.Add((a, b));
                }
            // A collider that is switched off, or whose object is gone or inactive, just stops touching.
            foreach (var gone in contacts.Where(p => !touching.Contains(p)).ToList())
            {
                contacts.Remove(gone);
                if (colliders.Contains(gone.Item1) && colliders.Contains(gone.Item2)) Notify(gone, "Exit", bounds);
            }
            foreach (var pair in touching)
            {
                if (!pair.Item1.gameObject.activeInHierarchy || !pair.Item2.gameObject.activeInHierarchy) continue;
                Notify(pair, contacts.Add(pair) ? "Enter" : "Stay", bounds);
            }
        }

        static void Notify((BoxCollider a, BoxCollider b) pair, string phase, Dictionary<BoxCollider, (Vector3 min, Vector3 max)> bounds)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                var targets = new List<GameObject> { self.gameObject };
                var body = self.attachedRigidbody;
                if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
                if (trigger)
                {
                    foreach (var go in targets) Engine.Send(go, "OnTrigger" + phase, other);
                    continue;
                }
                var (smin, smax) = bounds[self];
                var (omin, omax) = bounds[other];
                Vector3 lo = new Vector3(Math.Max(smin.x, omin.x), Math.Max(smin.y, omin.y), Math.Max(smin.z, omin.z));
                Vector3 hi = new Vector3(Math.Min(smax.x, omax.x), Math.Min(smax.y, omax.y), Math.Min(smax.z, omax.z));
                Vector3 overlap = hi - lo, away = (smin + smax - omin - omax) / 2;
                // The normal points out of the other collider along the axis of least overlap.
                Vector3 normal = overlap.x <= overlap.y && overlap.x <= overlap.z ? new Vector3(Mathf.Sign(away.x), 0, 0)
                    : overlap.y <= overlap.z ? new Vector3(0, Mathf.Sign(away.y), 0) : new Vector3(0, 0, Mathf.Sign(away.z));
                Vector3 velocity = body != null ? body.velocity : Vector3.zero;
                Vector3 otherVelocity = other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector3.zero;
                var collision = new Collision
                {
                    collider = other, relativeVelocity = velocity - otherVelocity,
                    contacts = new[] { new ContactPoint { point = (lo + hi) / 2, normal = normal } }
                };
                // After the messages, this stub only removes the part of the body's velocity that
                // points into the other collider, and leaves overlapping bodies where they are.
                // Unity's solver also pushes them apart and can make them bounce.
                foreach (var go in targets) Engine.Send(go, "OnCollision" + phase, collision);
                // A solid body does not move on into the other one.
                if (body != null && phase != "Exit" && Vector3.Dot(body.velocity, normal) < 0)
                    body.velocity -= normal * Vector3.Dot(body.velocity, normal);
            }
        }

        /// <summary>True when the segment meets a collider that does not hold its start; the nearest hit is returned.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            Vector3 d = end - start;
            foreach (var c in Colliders())
            {
                var (min, max) = c.Bounds();
                float enter = 0, exit = 1;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float s = axis == 0 ? start.x : axis == 1 ? start.y : start.z, dir = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    inside &= s >= lo && s <= hi;
                    if (dir == 0) { if (s < lo || s > hi) exit = -1; continue; }
                    float t1 = (lo - s) / dir, t2 = (hi - s) / dir;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (inside || enter > exit || enter >= best) continue;
                best = enter;
                hitInfo = new RaycastHit { point = start + d * enter, collider = c };
            }
            return hitInfo.collider != null;
        }
    }
}
