using UnityEngine;

namespace Framework.Extensions
{
    /*
     * Classes
     */
    public static class Vector3Extended
    {
        /// <summary>
        /// Project vector into reference that is seperated by the axis mask into three dimensional space.
        /// </summary>
        public static Vector3 ProjectRelative(this Vector3 vector, Transform transform, Vector3 axisMask)
        {
            return  transform.forward   * Vector3.Dot(vector, transform.forward)    * axisMask.z +
                    transform.up        * Vector3.Dot(vector, transform.up)         * axisMask.y +
                    transform.right     * Vector3.Dot(vector, transform.right)      * axisMask.x;
        }
    }
}
