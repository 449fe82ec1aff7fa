/*
 * Base for rigidbody actors that move by adding forces toward a target velocity measured relative
 * to whatever they stand on. OnCollisionStay decides whether a contact is ground, tracks that
 * ground's velocity from its change in position between calls, and keeps a short trail of ground
 * positions; OnCollisionExit clears the ground state. Subclasses call MoveToward, Stop and
 * ChangeVelocity each update, and ChangeVelocity adds the ground velocity so an actor on a moving
 * platform keeps pace, optionally pushing the platform back.
 */
using Framework.Entities;
using Framework.Extensions;
using UnityEngine;
using System.Collections.Generic;
using Framework.Debugging;

namespace Framework.ActorComponents
{
    [RequireComponent (typeof (Rigidbody))]
    [AddComponentMenu("Scripts/Framework/Actor Components/Base/Physics Mover")]
    public class PhysicsMover : CoreBehaviour
    {
        public float groundScanDistance = 0.4f;
        public int groundMemoryCount = 5;
        public bool onGround;
        public Vector3 groundVelocity;
        public bool oppositeGroundForce = true;

        /// <summary>
        /// Recent ground positions, oldest first, each more than 0.5 units from the one before and
        /// capped at groundMemoryCount.
        /// </summary>
        private List<Vector3> groundPositions = new List<Vector3>();

        private Vector3? lastGroundTransformPosition;
        private float lastGroundTime;
        private GameObject lastGroundGameObject;

        public Vector3 GetGroundRelativeVelocity()
        {
            return GetComponent<Rigidbody>().velocity - groundVelocity;
        }

        protected void OnCollisionStay(Collision collision)
        {
            if (collision.contacts.Length == 0)
            {
                return;
            }

            // Only the first contact is checked. It counts as ground when it lies at least
            // groundScanDistance below the pivot along the actor's up: pivot at height 1 with scan
            // 0.4 accepts a contact at 0.1 but not one at 0.9 beside the chest.
            float entityDistance = Vector3.Dot
                (transform.position - transform.up * groundScanDistance, transform.up);
            float contactsDistance = Vector3.Dot
                (collision.contacts[0].point, transform.up);
            if (entityDistance >= contactsDistance)
            {
                onGround = true;

                CalculateGroundVelocity(collision);
                UpdateGroundPositions();
            }
        }

        private void CalculateGroundVelocity(Collision collision)
        {
            // Velocity is taken only from two samples of the same object; a new ground object
            // starts from zero.
            if (lastGroundTransformPosition.HasValue && lastGroundGameObject == collision.gameObject)
            {
                // The ground's own displacement over elapsed time. For example, a platform moving
                // 0.1 in 0.05 s gives 2 units/s, which is added to every target velocity so the
                // actor rides along. A second report in the same step keeps the velocity it found.
                if (Time.time > lastGroundTime)
                {
                    groundVelocity = (collision.transform.position - lastGroundTransformPosition.Value) / 
                        (Time.time - lastGroundTime);
                }
            }
            else
            {
                groundVelocity = Vector3.zero;
            }

            lastGroundTransformPosition = collision.transform.position;
            lastGroundGameObject = collision.gameObject;
            lastGroundTime = Time.time;
        }

        private void UpdateGroundPositions()
        {
            if (groundPositions.Count > 0 &&
                Vector3.Distance(groundPositions[groundPositions.Count - 1], transform.position) <= 0.5f)
            {
                return;
            }

            groundPositions.Add(transform.position);

            if (groundPositions.Count > groundMemoryCount)
            {
                groundPositions.RemoveAt(0);
            }
        }

        protected void OnCollisionExit(Collision collision)
        {
            // Any collision ending clears the ground data; a contact that continues sets onGround
            // again on the next OnCollisionStay.
            onGround = false;
            lastGroundTransformPosition = null;
            groundVelocity = Vector3.zero;
        }

        protected void MoveToward(Vector3 position, float speed, float force)
        {
            MoveToward(position, speed, force, Vector3.one);
        }

        protected void MoveToward(Vector3 position, float speed, float force, Vector3 axisMask)
        {
            Draw.Axis(position, Color.red);

            Vector3 direction = (position - transform.position).normalized;
            ChangeVelocity (direction * speed, force, axisMask);
        }

        protected void LeapToward(Vector3 position, float force)
        {
            GetComponent<Rigidbody>().AddForce((position - transform.position).normalized * force);
        }

        protected void Stop(float force)
        {
            if (GetGroundRelativeVelocity().magnitude > 0)
            {
                ChangeVelocity(Vector3.zero, force);
            }
        }

        protected void Stop(float force, Vector3 axisMask)
        {
            if (GetGroundRelativeVelocity().magnitude > 0)
            {
                ChangeVelocity(Vector3.zero, force, axisMask);
            }
        }

        protected void ChangeVelocity(Vector3 targetVelocity, float force)
        {
            ChangeVelocity(targetVelocity, force, Vector3.one);
        }

        protected void ChangeVelocity(Vector3 targetVelocity, float force, Vector3 axisMask)
        {
            // The target is relative to the ground: aiming for (2, 0, 0) on ground moving (1, 0,
            // 0) while moving at (2.5, 0, 0) gives (0.5, 0, 0), which force 3 turns into 1.5.
            Vector3 velocityChange = targetVelocity + groundVelocity - GetComponent<Rigidbody>().velocity;
            Vector3 relativeChange = velocityChange.ProjectRelative(transform, axisMask);

            GetComponent<Rigidbody>().AddForce(relativeChange * force);

            // Applies the equal and opposite push to a ground object that has its own Rigidbody.
            if (oppositeGroundForce && onGround && lastGroundGameObject.GetComponent<Rigidbody>() != null)
            {
                lastGroundGameObject.GetComponent<Rigidbody>().AddForce(-relativeChange * force);
            }
        }

        protected void TurnToward(Vector3 position, float turnSpeed, Vector3 axisMask)
        {
            Vector3 bearing = position - transform.position;
            Vector3 relativeBearing = bearing.ProjectRelative(transform, axisMask);
            
            Draw.Line(transform.position, transform.position + relativeBearing, Color.red);

            // Skips turning when the masked bearing is 0.5 units or shorter, which keeps
            // LookRotation away from near-zero vectors once the actor reaches its target.
            if (Vector3.Distance(relativeBearing, Vector3.zero) > 0.5f)
            {
                var direction = Quaternion.LookRotation(relativeBearing, transform.up).eulerAngles;
                // Covers turnSpeed * deltaTime of the remaining angle each frame, e.g. 6 at 60
                // frames per second is about a tenth.
                transform.rotation = Quaternion.Slerp(
                    transform.rotation, 
                    Quaternion.Euler(direction),
                    turnSpeed * Time.deltaTime
                );
            }
        }

        protected void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
