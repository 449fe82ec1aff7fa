// Stand-in for the Unity engine: Physics, RaycastHit, LayerMask, Collision, ContactPoint, ForceMode, only what src/, the start and the tests call. Not the engine's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Mimics Unity's physics with nothing but axis-aligned boxes. Simulate runs fixed steps, and
    /// each step integrates every Rigidbody and pushes bodies out of solid boxes along the
    /// shallowest axis. It then compares the pairs now touching or overlapping with those
    /// remembered from the last step, and sends the collision and trigger messages that follow.
    /// Raycast and OverlapSphere test the same boxes and do not depend on the stepping.
    /// </summary>
    public enum ForceMode
    {
        Force,
        Impulse
    }

    /// <summary>
    /// Holds only point and distance, while Unity's RaycastHit also gives the collider, the normal
    /// and more.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    /// <summary>What a collision message carries: the OTHER side, and where the boxes touch.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct LayerMask
    {
        /// <summary>"Scene" is 8 (the layer src names); -1 otherwise.</summary>
        public static int NameToLayer(string layerName)
        {
            // This is a fixed answer, whereas Unity reads layer names from the project's settings,
            // so Scene need not be layer 8 there.
            switch (layerName)
            {
                case "Scene": return 8;
                default: return -1;
            }
        }
    }

    /// <summary>
    /// Plain box physics: every collider is an axis-aligned box (Collider), bodies are pushed out of
    /// solid boxes along the axis of least penetration; collision and trigger messages per step.
    /// </summary>
    public static class Physics
    {
        /// <summary>Two solid boxes within this gap count as touching.</summary>
        private const float ContactGap = 0.01f;
        private const float Epsilon = 1e-5f;

        /// <summary>
        /// Read-only here, while Unity's Physics.gravity can also be set.
        /// </summary>
        internal static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);

        private static float accumulator;
        private static Dictionary<(int, int), (Collider, Collider)> touching = new Dictionary<(int, int), (Collider, Collider)>();
        private static Dictionary<(int, int), (Collider, Collider)> overlapping = new Dictionary<(int, int), (Collider, Collider)>();

        /// <summary>The nearest box hit within maxDistance whose layer is in layerMask; a box that
        /// holds the origin (inside or on its surface) is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = new RaycastHit();
            float length = direction.magnitude;
            if (length <= 0f || maxDistance < 0f)
                return false;
            Vector3 d = direction * (1f / length);
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || ((1 << c.gameObject.layer) & layerMask) == 0)
                    continue;
                Vector3 min = c.Min, max = c.Max;
                if (Contains(min, max, origin))
                    continue;
                float near = 0f, far = best;
                int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = Get(origin, i), di = Get(d, i), lo = Get(min, i), hi = Get(max, i);
                    if (Math.Abs(di) < 1e-12f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / di, t2 = (hi - o) / di;
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > near) { near = t1; axis = i; }
                    if (t2 < far) far = t2;
                    miss = near > far;
                }
                if (miss || axis < 0 || (found && near >= best))
                    continue;
                found = true;
                best = near;
                hitInfo = new RaycastHit
                {
                    point = origin + d * near,
                    distance = near
                };
            }
            return found;
        }

        /// <summary>Every collider (triggers too) whose box lies within radius of position.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null)
                    continue;
                Vector3 min = c.Min, max = c.Max;
                float squared = 0f;
                for (int i = 0; i < 3; i++)
                {
                    float p = Get(position, i);
                    float gap = p < Get(min, i) ? Get(min, i) - p : p > Get(max, i) ? p - Get(max, i) : 0f;
                    squared += gap * gap;
                }
                if (squared <= radius * radius)
                    result.Add(c);
            }
            return result.ToArray();
        }

        /// <summary>Stand-in only: runs as many steps of Time.fixedDeltaTime as the accumulated time holds.</summary>
        internal static void Simulate(float deltaTime)
        {
            float step = Time.fixedDeltaTime;
            if (step <= 0f)
                return;
            accumulator += deltaTime;
            // The tolerance absorbs float rounding (0.01 + 0.01 may fall just short of 0.02).
            while (accumulator >= step * 0.999f)
            {
                accumulator -= step;
                Step(step);
            }
            if (accumulator < 0f)
                accumulator = 0f;
        }

        /// <summary>Stand-in only: clears the accumulated time and the remembered contacts.</summary>
        internal static void ResetState()
        {
            accumulator = 0f;
            touching = new Dictionary<(int, int), (Collider, Collider)>();
            overlapping = new Dictionary<(int, int), (Collider, Collider)>();
        }

        private static void Step(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                if (body != null)
                    bodies.Add(body);
            List<Collider> colliders = new List<Collider>();
            List<Rigidbody> owners = new List<Rigidbody>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null)
                    continue;
                colliders.Add(c);
                owners.Add(c.Body);
            }

            foreach (Rigidbody body in bodies)
                body.Integrate(dt);

            // Push-out of solid boxes.
            foreach (Rigidbody body in bodies)
            {
                for (int i = 0; i < colliders.Count; i++)
                {
                    if (colliders[i].isTrigger || owners[i] != body)
                        continue;
                    for (int j = 0; j < colliders.Count; j++)
                    {
                        if (!colliders[j].isTrigger && owners[j] != body)
                            PushOut(body, colliders[i], owners[j], colliders[j]);
                    }
                }
            }

            // Pairs touching (solid) or overlapping (with a trigger) after the push-out.
            var nowTouching = new Dictionary<(int, int), (Collider, Collider)>();
            var nowOverlapping = new Dictionary<(int, int), (Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((owners[i] == null && owners[j] == null) || owners[i] == owners[j] || a.gameObject == b.gameObject)
                        continue;
                    int idA = a.GetInstanceID(), idB = b.GetInstanceID();
                    if (idA > idB) { Collider t = a; a = b; b = t; int ti = idA; idA = idB; idB = ti; }
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (Separation(a, b) <= 0f)
                            nowOverlapping[(idA, idB)] = (a, b);
                    }
                    else if (Separation(a, b) <= ContactGap)
                    {
                        nowTouching[(idA, idB)] = (a, b);
                    }
                }
            }

            // Messages, from snapshots: handlers may move, deactivate or destroy objects.
            var wasTouching = touching;
            var wasOverlapping = overlapping;
            touching = nowTouching;
            overlapping = nowOverlapping;
            foreach (var pair in nowTouching)
            {
                string message = wasTouching.ContainsKey(pair.Key) ? "OnCollisionStay" : "OnCollisionEnter";
                SendCollision(message, pair.Value.Item1, pair.Value.Item2, false);
            }
            foreach (var pair in wasTouching)
                if (!nowTouching.ContainsKey(pair.Key))
                    SendCollision("OnCollisionExit", pair.Value.Item1, pair.Value.Item2, true);
            // Only enter and exit are sent, so unlike Unity no OnTriggerStay comes while a trigger
            // pair keeps overlapping.
            foreach (var pair in nowOverlapping)
                if (!wasOverlapping.ContainsKey(pair.Key))
                    SendTrigger("OnTriggerEnter", pair.Value.Item1, pair.Value.Item2, false);
            foreach (var pair in wasOverlapping)
                if (!nowOverlapping.ContainsKey(pair.Key))
                    SendTrigger("OnTriggerExit", pair.Value.Item1, pair.Value.Item2, true);
        }

        /// <summary>Pushes body (owner of mine) out of other along the axis of least penetration;
        /// a dynamic other body takes half.</summary>
        private static void PushOut(Rigidbody body, Collider mine, Rigidbody otherBody, Collider other)
        {
            Vector3 aMin = mine.Min, aMax = mine.Max, bMin = other.Min, bMax = other.Max;
            float best = float.MaxValue;
            int axis = 0;
            float sign = 1f;
            for (int i = 0; i < 3; i++)
            {
                float up = Get(bMax, i) - Get(aMin, i);
                float down = Get(aMax, i) - Get(bMin, i);
                if (up <= Epsilon || down <= Epsilon)
                    return;
                if (up < best) { best = up; axis = i; sign = 1f; }
                if (down < best) { best = down; axis = i; sign = -1f; }
            }
            Vector3 normal = Axis(axis, sign);
            bool shared = otherBody != null;
            float share = shared ? best * 0.5f : best;
            body.transform.position += normal * share;
            body.StopInto(normal);
            if (shared)
            {
                otherBody.transform.position -= normal * share;
                otherBody.StopInto(normal * -1f);
            }
        }

        private static void SendCollision(string message, Collider a, Collider b, bool ending)
        {
            if (ending)
            {
                // As in the engine, an ending collision carries no contact.
                Deliver(a, message, MakeCollision(b, new ContactPoint[0]));
                Deliver(b, message, MakeCollision(a, new ContactPoint[0]));
                return;
            }
            if (a == null || b == null)
                return;
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            // The contact is the centre of the region where the boxes meet.
            Vector3 point = new Vector3(
                (Math.Max(aMin.x, bMin.x) + Math.Min(aMax.x, bMax.x)) * 0.5f,
                (Math.Max(aMin.y, bMin.y) + Math.Min(aMax.y, bMax.y)) * 0.5f,
                (Math.Max(aMin.z, bMin.z) + Math.Min(aMax.z, bMax.z)) * 0.5f);
            Deliver(a, message, MakeCollision(b, new[] { new ContactPoint { point = point } }));
            if (a == null || b == null)
                return;
            Deliver(b, message, MakeCollision(a, new[] { new ContactPoint { point = point } }));
        }

        private static Collision MakeCollision(Collider other, ContactPoint[] contacts)
        {
            return new Collision { collider = other, contacts = contacts };
        }

        private static void SendTrigger(string message, Collider a, Collider b, bool ending)
        {
            if (!ending && (a == null || b == null))
                return;
            Deliver(a, message, b);
            if (!ending && (a == null || b == null))
                return;
            Deliver(b, message, a);
        }

        /// <summary>Sends to the collider's object and, if elsewhere, its body's object, when they are
        /// still there and active.</summary>
        private static void Deliver(Collider receiver, string message, object argument)
        {
            if (receiver == null)
                return;
            GameObject target = receiver.gameObject;
            Rigidbody body = receiver.Body;
            if (target != null && target.activeInHierarchy)
                target.SendMessageToComponents(message, argument);
            if (body != null && body.gameObject != target && body.gameObject.activeInHierarchy)
                body.gameObject.SendMessageToComponents(message, argument);
        }

        /// <summary>The largest gap between the boxes on any axis; negative when they overlap.</summary>
        private static float Separation(Collider a, Collider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            float separation = float.MinValue;
            for (int i = 0; i < 3; i++)
            {
                float gap = Math.Max(Get(bMin, i) - Get(aMax, i), Get(aMin, i) - Get(bMax, i));
                separation = Math.Max(separation, gap);
            }
            return separation;
        }

        private static bool Contains(Vector3 min, Vector3 max, Vector3 p)
        {
            for (int i = 0; i < 3; i++)
                if (Get(p, i) < Get(min, i) - 1e-4f || Get(p, i) > Get(max, i) + 1e-4f)
                    return false;
            return true;
        }

        private static float Get(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        private static Vector3 Axis(int axis, float sign)
        {
            return axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
        }
    }
}
