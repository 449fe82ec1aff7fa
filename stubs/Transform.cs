// Stand-in for the Unity engine: Transform (parent, children, local and world position, rotation and scale), only what src/, the start and the tests call. Not the engine's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// World values are composed from the parent's: position = parent.position + parent.rotation * (parent.lossyScale × localPosition),
    /// rotation = parent.rotation * localRotation, lossyScale = parent.lossyScale × localScale.
    public class Transform : Component
    {
        Vector3 localPos = new Vector3(0, 0, 0);
        Quaternion localRot = new Quaternion(0, 0, 0, 1);
        Vector3 localScl = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        protected Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        internal Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = Quaternion.Unit(value); }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPos;
                return parentTransform.position + parentTransform.rotation * Scale(parentTransform.lossyScale, localPos);
            }
            set
            {
                if (parentTransform == null) { localPos = value; return; }
                Vector3 offset = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                localPos = Divide(offset, parentTransform.lossyScale);
            }
        }

        public Quaternion rotation
        {
            get
            {
                if (parentTransform == null) return localRot;
                return parentTransform.rotation * localRot;
            }
            set
            {
                Quaternion q = Quaternion.Unit(value);
                localRot = parentTransform == null ? q : Quaternion.Unit(Quaternion.Inverse(parentTransform.rotation) * q);
            }
        }

        internal Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return localScl;
                return Scale(parentTransform.lossyScale, localScl);
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }

        public Vector3 right
        {
            get { return rotation * new Vector3(1, 0, 0); }
        }

        /// Setting it turns the transform so that its up axis points that way.
        public Vector3 up
        {
            get { return rotation * new Vector3(0, 1, 0); }
            set { rotation = Quaternion.FromToRotation(new Vector3(0, 1, 0), value); }
        }

        // ---- Hierarchy ----

        /// Setting it keeps the world position, rotation and scale.
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// Keeps the world position, rotation and scale.
        public void SetParent(Transform parent)
        {
            if (ReferenceEquals(parent, parentTransform) || destroyed) return;
            for (Transform t = parent; !ReferenceEquals(t, null); t = t.parentTransform)
                if (ReferenceEquals(t, this)) return;

            Vector3 worldPos = position, worldScale = lossyScale;
            Quaternion worldRot = rotation;
            AttachQuietly(parent);
            position = worldPos;
            rotation = worldRot;
            localScl = parentTransform == null ? worldScale : Divide(worldScale, parentTransform.lossyScale);
            gameObject.Refresh();
        }

        /// Changes the parent, keeping the local values, without any message.
        internal void AttachQuietly(Transform parent)
        {
            if (!ReferenceEquals(parentTransform, null))
                parentTransform.children.Remove(this);
            parentTransform = parent;
            if (!ReferenceEquals(parent, null))
                parent.children.Add(this);
        }

        // ---- Turning ----

        /// Turns about the transform's own axes (Space.Self, the only Space here).
        public void Rotate(Vector3 eulers)
        {
            localRotation = localRot * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, new Vector3(0, 1, 0));
        }

        /// Turns forward toward the point, with up as near worldUp as it can; nothing when the point is here.
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f) return;
            rotation = Quaternion.LookRotation(d, worldUp);
        }

        // ---- Helpers ----

        static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
