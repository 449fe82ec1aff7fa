// Stand-in for the Unity engine: Collider and BoxCollider, only what src/, the start and the tests call. Not the engine's code.
using System;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box: centre transform.position, size transform.lossyScale (rotation ignored).
    /// Solid unless isTrigger.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;

        internal Vector3 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector3(Math.Abs(s.x) * 0.5f, Math.Abs(s.y) * 0.5f, Math.Abs(s.z) * 0.5f);
            }
        }

        internal Vector3 Min { get { return transform.position - HalfSize; } }

        internal Vector3 Max { get { return transform.position + HalfSize; } }

        /// <summary>The Rigidbody on this object or the nearest ancestor, or null.</summary>
        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }
    }

    /// <summary>The collider the host adds; all of its behaviour is in Collider.</summary>
    public class BoxCollider : Collider
    {
    }
}
