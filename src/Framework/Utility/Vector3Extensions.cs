/*
 * Internal Vector3 helpers: Floor rounds each component down, so (1.7, -0.2, 3) becomes (1, -1,
 * 3), and ToVector2 drops z.
 */
using UnityEngine;

namespace Framework.Utility
{
    /*
     * Classes
     */
    static class Vector3Extensions
    {
        public static Vector3 Floor(this Vector3 vector)
        {
            // Changes a copy: Vector3 is a struct, so the caller's vector stays as it was.
            vector.x = Mathf.Floor(vector.x);
            vector.y = Mathf.Floor(vector.y);
            vector.z = Mathf.Floor(vector.z);
            return vector;
        }

        public static Vector2 ToVector2(this Vector3 vector)
        {
            return new Vector2(vector.x, vector.y);
        }
    }
}
