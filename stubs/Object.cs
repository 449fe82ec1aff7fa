// Stand-in for the Unity engine: Object (names, ids, null-like destroyed objects, Instantiate, Destroy, FindObjectsOfType), only what src/, the start and the tests call. Not the engine's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // == and != count a destroyed object as null; Equals and GetHashCode stay the defaults.
#pragma warning disable CS0660, CS0661
    public class Object
#pragma warning restore CS0660, CS0661
    {
        static int nextInstanceId;

        int instanceId = ++nextInstanceId;
        string objectName = "";

        /// Stand-in only: set once the object is destroyed; it then compares equal to null.
        internal bool destroyed;
        internal bool pendingDestroy;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        internal static void ResetInstanceIds()
        {
            nextInstanceId = 0;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // ---- Instantiate ----

        /// Clones the original's whole hierarchy (or the hierarchy of the component's object) and places the
        /// clone at position and rotation before its Awake. The clone is active when the original's activeSelf
        /// is true or the original is a registered prefab; its Awake and OnEnable run inside this call.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = OwnerOf(original);
            if (source == null)
                throw new ArgumentException("Only a GameObject or a Component can be instantiated here.");

            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneObjects(source, null, map);
            clone.name = source.name + "(Clone)";

            var pairs = new List<KeyValuePair<Component, Component>>();
            CloneComponents(source, map, pairs);
            foreach (var pair in pairs)
                CopyData(pair.Key, pair.Value, map);

            clone.transform.position = position;
            clone.transform.rotation = rotation;

            if (source.activeSelf || source.isPrefab)
                clone.SetActive(true);

            return map[original];
        }

        static GameObject OwnerOf(Object o)
        {
            if (o is GameObject go) return go;
            if (o is Component c) return c.gameObject;
            return null;
        }

        // Makes the clone's objects and transforms, inactive at the root so that nothing is sent yet.
        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, parent == null ? false : source.activeSelf);
            clone.layer = source.layer;
            map[source] = clone;
            map[source.transform] = clone.transform;
            Transform from = source.transform, to = clone.transform;
            if (parent == null)
            {
                to.localPosition = from.position;
                to.localRotation = from.rotation;
            }
            else
            {
                to.AttachQuietly(parent);
                to.localPosition = from.localPosition;
                to.localRotation = from.localRotation;
            }
            to.localScale = from.localScale;
            for (int i = 0; i < from.childCount; i++)
                CloneObjects(from.GetChild(i).gameObject, to, map);
            return clone;
        }

        static void CloneComponents(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var clone = (GameObject)map[source];
            foreach (Component c in source.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = clone.AddComponentQuietly(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            for (int i = 0; i < source.transform.childCount; i++)
                CloneComponents(source.transform.GetChild(i).gameObject, map, pairs);
        }

        // Public instance fields (inherited too) of copyable types, and enabled. Other reference fields keep the
        // new instance's own value.
        static void CopyData(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly) continue;
                object value;
                if (TryCopy(f.FieldType, f.GetValue(from), map, out value))
                    f.SetValue(to, value);
            }
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
        }

        static bool TryCopy(Type type, object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (type.IsValueType || type == typeof(string))
                return true;
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object clone;
                if (value is Object o && map.TryGetValue(o, out clone))
                    copy = clone;
                return true;
            }
            return false;
        }

        // ---- Destroy ----

        internal static readonly List<Object> pendingDestroys = new List<Object>();

        /// Destroys the object at the end of the frame (its children with it); a component is removed from its object.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.pendingDestroy) return;
            obj.pendingDestroy = true;
            pendingDestroys.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go)
                go.DestroyNow();
            else if (obj is Component c)
            {
                if (c is Transform) return;
                c.gameObject.RemoveComponentNow(c);
            }
            else
                obj.destroyed = true;
        }

        internal static void RunPendingDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object o in batch)
                {
                    o.pendingDestroy = false;
                    DestroyImmediate(o);
                }
            }
        }

        // ---- Finding ----

        /// The components of class T or a class below it on the scene's active objects; or, for T GameObject, the objects.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T self) found.Add(self);
                foreach (Component c in go.components)
                    if (!c.destroyed && c is T t) found.Add(t);
            }
            return found.ToArray();
        }
    }
}
