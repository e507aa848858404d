// Stand-in for Unity's engine (UnityEngine): colliders, rigidbodies and plain overlap physics (boxes and spheres).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;

        /// <summary>
        /// This stub gives the collider's own transform pose, whereas Unity reports the wheel's
        /// pose after suspension travel, steering and spin.
        /// </summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    /// <summary>
    /// This body has no mass, gravity or drag, and it falls asleep only when Sleep is called,
    /// whereas Unity applies gravity by default and puts still bodies to sleep on its own.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool freezeRotation;
        Vector3 linearVelocity;
        bool sleeping;

        public Vector3 velocity
        {
            get => linearVelocity;
            set { linearVelocity = value; sleeping = false; }
        }

        public void Sleep() { sleeping = true; linearVelocity = Vector3.zero; }
        public void WakeUp() => sleeping = false;
        public bool IsSleeping() => sleeping;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        static readonly bool[,] ignoredLayers = new bool[32, 32];
        static HashSet<Pair> triggerPairs = new HashSet<Pair>();
        static HashSet<Pair> collisionPairs = new HashSet<Pair>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(origin, direction, out RaycastHit _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            foreach (RaycastHit hit in RaycastAll(origin, direction, maxDistance, layerMask))
                if (!found || hit.distance < hitInfo.distance) { hitInfo = hit; found = true; }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return hits.ToArray();
            foreach (Collider collider in LiveColliders())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                if (Shape.Of(collider).Ray(origin, dir, out float distance, out Vector3 normal) && distance <= maxDistance)
                    hits.Add(new RaycastHit { point = origin + dir * distance, normal = normal, distance = distance, collider = collider });
            }
            // Hits come back sorted nearest first here, whereas Unity gives RaycastAll hits in no
            // set order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // One fixed step (EngineHost.PhysicsStep calls it). Moves awake non-kinematic rigidbodies by their velocity, then
        // raises OnTriggerEnter/OnTriggerExit and OnCollisionEnter for pairs that began or stopped overlapping.
        public static void Simulate(float step)
        {
            // Bodies only drift by their velocity: unlike Unity, nothing pushes overlapping solid
            // colliders apart, and OnTriggerStay, OnCollisionStay and OnCollisionExit are never
            // sent.
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                if (!body.isKinematic && !body.IsSleeping() && body.gameObject.activeInHierarchy)
                    body.transform.position += body.velocity * step;

            List<Collider> colliders = LiveColliders();
            var shapes = new Shape[colliders.Count];
            for (int i = 0; i < colliders.Count; i++) shapes[i] = Shape.Of(colliders[i]);

            var nowTriggers = new HashSet<Pair>();
            var nowCollisions = new HashSet<Pair>();
            var events = new List<Action>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (ignoredLayers[a.gameObject.layer, b.gameObject.layer]) continue;
                    Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if (bodyA != null && bodyA == bodyB) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool eligible = trigger
                        ? bodyA != null || bodyB != null
                        : (bodyA != null && !bodyA.isKinematic) || (bodyB != null && !bodyB.isKinematic);
                    if (!eligible || !Shape.Overlap(shapes[i], shapes[j], out Vector3 point, out Vector3 normal)) continue;
                    var pair = new Pair(a, b);
                    if (trigger)
                    {
                        nowTriggers.Add(pair);
                        if (!triggerPairs.Contains(pair))
                            events.Add(() => { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); });
                    }
                    else
                    {
                        nowCollisions.Add(pair);
                        if (!collisionPairs.Contains(pair))
                        {
                            Collision forA = MakeCollision(a, b, bodyA, bodyB, point, normal);
                            Collision forB = MakeCollision(b, a, bodyB, bodyA, point, -normal);
                            events.Add(() => { Send(a, "OnCollisionEnter", forA); Send(b, "OnCollisionEnter", forB); });
                        }
                    }
                }
            }

            var live = new HashSet<Collider>(colliders);
            foreach (Pair pair in triggerPairs)
                if (!nowTriggers.Contains(pair) && live.Contains(pair.a) && live.Contains(pair.b))
                {
                    Collider a = pair.a, b = pair.b;
                    events.Add(() => { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); });
                }
            triggerPairs = nowTriggers;
            collisionPairs = nowCollisions;
            foreach (Action raise in events) raise();
        }

        /// <summary>
        /// Each collision carries a single contact point here, whereas Unity can report several for
        /// one collision.
        /// </summary>
        static Collision MakeCollision(Collider self, Collider other, Rigidbody selfBody, Rigidbody otherBody, Vector3 point, Vector3 normal) => new Collision
        {
            collider = other,
            rigidbody = otherBody,
            relativeVelocity = (otherBody != null ? otherBody.velocity : Vector3.zero) - (selfBody != null ? selfBody.velocity : Vector3.zero),
            contacts = new[] { new ContactPoint { point = point, normal = normal } },
        };

        static void Send(Collider collider, string message, object argument)
        {
            EngineHost.SendToObject(collider.gameObject, message, argument);
            Rigidbody body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject)
                EngineHost.SendToObject(body.gameObject, message, argument);
        }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
                if (collider.enabled && !(collider is WheelCollider) && collider.gameObject.activeInHierarchy)
                    list.Add(collider);
            return list;
        }

        readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider a, b;
            public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
            public bool Equals(Pair o) => (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            public override bool Equals(object o) => o is Pair p && Equals(p);
            public override int GetHashCode() => RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
        }

        // A collider in world space: an oriented box (half extents along rotation's axes) or a sphere.
        struct Shape
        {
            public bool sphere;
            public Vector3 center;
            public Quaternion rotation;
            public Vector3 half;
            public float radius;

            public float Reach => sphere ? radius : half.magnitude;

            public static Shape Of(Collider collider)
            {
                Transform t = collider.transform;
                Vector3 scale = t.LossyScale();
                Vector3 absScale = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z));
                if (collider is SphereCollider s)
                    return new Shape
                    {
                        sphere = true, center = t.TransformPoint(s.center), rotation = t.rotation,
                        radius = s.radius * Math.Max(absScale.x, Math.Max(absScale.y, absScale.z)),
                    };
                Vector3 center = Vector3.zero, size = Vector3.one;
                if (collider is BoxCollider box) { center = box.center; size = box.size; }
                return new Shape { center = t.TransformPoint(center), rotation = t.rotation, half = Vector3.Scale(size * 0.5f, absScale) };
            }

            public Vector3 ClosestPoint(Vector3 p)
            {
                if (sphere)
                {
                    Vector3 d = p - center;
                    return d.magnitude <= radius ? p : center + d.normalized * radius;
                }
                Vector3 local = Quaternion.Inverse(rotation) * (p - center);
                local = new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
                return center + rotation * local;
            }

            // Distance along dir (unit) to the surface; a ray starting inside hits nothing, as in Unity.
            public bool Ray(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
            {
                distance = 0f;
                normal = Vector3.zero;
                if (sphere)
                {
                    Vector3 m = origin - center;
                    float b = Vector3.Dot(m, dir), c = m.sqrMagnitude - radius * radius;
                    float disc = b * b - c;
                    if (c <= 0f || b > 0f || disc < 0f) return false;
                    distance = -b - Mathf.Sqrt(disc);
                    normal = (origin + dir * distance - center).normalized;
                    return true;
                }
                Quaternion inverse = Quaternion.Inverse(rotation);
                Vector3 o = inverse * (origin - center), d = inverse * dir;
                float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
                Vector3 enterNormal = Vector3.zero;
                for (int axis = 0; axis < 3; axis++)
                {
                    float oa = Get(o, axis), da = Get(d, axis), h = Get(half, axis);
                    if (Math.Abs(da) < 1e-9f)
                    {
                        if (oa < -h || oa > h) return false;
                        continue;
                    }
                    float t1 = (-h - oa) / da, t2 = (h - oa) / da;
                    float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                    if (near > tEnter)
                    {
                        tEnter = near;
                        enterNormal = Vector3.zero;
                        Set(ref enterNormal, axis, da > 0f ? -1f : 1f);
                    }
                    tExit = Math.Min(tExit, far);
                }
                if (tEnter > tExit || tEnter < 0f) return false;
                distance = tEnter;
                normal = rotation * enterNormal;
                return true;
            }

            // normal points from b towards a; point lies between the two shapes.
            public static bool Overlap(Shape a, Shape b, out Vector3 point, out Vector3 normal)
            {
                point = normal = Vector3.zero;
                float reach = a.Reach + b.Reach;
                if ((a.center - b.center).sqrMagnitude > reach * reach) return false;
                if (a.sphere || b.sphere)
                {
                    Shape s = a.sphere ? a : b, other = a.sphere ? b : a;
                    Vector3 closest = other.ClosestPoint(s.center);
                    Vector3 away = s.center - closest;
                    if (away.magnitude > s.radius) return false;
                    if (away.sqrMagnitude < 1e-12f) away = s.center - other.center;
                    if (away.sqrMagnitude < 1e-12f) away = Vector3.up;
                    normal = a.sphere ? away.normalized : -away.normalized;
                    point = other.sphere ? (closest + s.center - away.normalized * s.radius) * 0.5f : closest;
                    return true;
                }
                if (!BoxesOverlap(a, b, out normal)) return false;
                point = (a.ClosestPoint(b.center) + b.ClosestPoint(a.center)) * 0.5f;
                return true;
            }

            static bool BoxesOverlap(Shape a, Shape b, out Vector3 normal)
            {
                normal = Vector3.up;
                Vector3[] axesA = { a.rotation * Vector3.right, a.rotation * Vector3.up, a.rotation * Vector3.forward };
                Vector3[] axesB = { b.rotation * Vector3.right, b.rotation * Vector3.up, b.rotation * Vector3.forward };
                var axes = new List<Vector3>(axesA);
                axes.AddRange(axesB);
                foreach (Vector3 u in axesA)
                    foreach (Vector3 v in axesB)
                    {
                        Vector3 cross = Vector3.Cross(u, v);
                        if (cross.sqrMagnitude > 1e-6f) axes.Add(cross.normalized);
                    }
                Vector3 between = a.center - b.center;
                float least = float.PositiveInfinity;
                foreach (Vector3 axis in axes)
                {
                    float depth = Project(a, axesA, axis) + Project(b, axesB, axis) - Math.Abs(Vector3.Dot(between, axis));
                    if (depth < 0f) return false;
                    if (depth < least)
                    {
                        least = depth;
                        normal = Vector3.Dot(between, axis) >= 0f ? axis : -axis;
                    }
                }
                return true;
            }

            static float Project(Shape box, Vector3[] axes, Vector3 axis) =>
                box.half.x * Math.Abs(Vector3.Dot(axes[0], axis)) + box.half.y * Math.Abs(Vector3.Dot(axes[1], axis)) + box.half.z * Math.Abs(Vector3.Dot(axes[2], axis));

            static float Get(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

            static void Set(ref Vector3 v, int i, float value)
            {
                if (i == 0) v.x = value; else if (i == 1) v.y = value; else v.z = value;
            }
        }
    }
}
