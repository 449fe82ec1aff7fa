/*
 * Copies a Vector3's three components into private floats, and rebuilds a Vector3 with those
 * values on demand.
 */
using UnityEngine;

namespace Framework.GuardianSaveSystem
{
    /// <summary>
    /// A Vector3 kept as three plain numbers.
    /// </summary>
    public class Vector3Data
    {
        private float x;
        private float y;
        private float z;

        /// <summary>
        /// The numbers are read once here, so later changes to the given vector do not reach them.
        /// </summary>
        public Vector3Data(Vector3 vector)
        {
            x = vector.x;
            y = vector.y;
            z = vector.z;
        }

        public Vector3 ToVector3()
        {
            return new Vector3(x, y, z);
        }
    }
}
