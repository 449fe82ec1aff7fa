// Stand-in for the Unity engine: Rigidbody, only what src/, the start and the tests call. Not the engine's code.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Moved by Physics in steps of Time.fixedDeltaTime. Forces added at any time act at the next
    /// step and are then cleared.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        /// <summary>Linear drag: each step takes drag × dt of the velocity away, as the engine's does.</summary>
        public float drag;
        public bool useGravity = true;

        private Vector3 pendingAcceleration;
        private Vector3 pendingVelocityChange;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: pendingAcceleration += force * (1f / mass); break;
                case ForceMode.Impulse: pendingVelocityChange += force * (1f / mass); break;
            }
        }

        /// <summary>
        /// A force (ForceMode.Force, the engine's default) away from explosionPosition, scaled by
        /// 1 - distance / radius; nothing beyond the radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius)
                return;
            Vector3 direction = distance > 0f ? away * (1f / distance) : Vector3.up;
            float scale = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce(direction * (explosionForce * scale), ForceMode.Force);
        }

        /// <summary>Applies pending forces and gravity, then moves by velocity × dt.</summary>
        internal void Integrate(float dt)
        {
            Vector3 acceleration = pendingAcceleration;
            Vector3 velocityChange = pendingVelocityChange;
            pendingAcceleration = Vector3.zero;
            pendingVelocityChange = Vector3.zero;
            if (useGravity)
                acceleration += Physics.gravity;
            velocity += acceleration * dt + velocityChange;
            velocity *= Math.Max(0f, 1f - drag * dt);
            transform.position += velocity * dt;
        }

        /// <summary>Removes the part of the velocity that points along -normal.</summary>
        internal void StopInto(Vector3 normal)
        {
            float along = Vector3.Dot(velocity, normal);
            if (along < 0f)
                velocity -= normal * along;
        }
    }
}
