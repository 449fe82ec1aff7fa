// Stand-in for the Unity engine: Object (names, ids, null-like destroyed objects, Instantiate, Destroy, FindObjectsOfType), only what src/ calls. Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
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

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return instanceId;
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

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            Transform t = OwnerOf(original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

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

        // Public instance fields (inherited too) of copyable types; for the stand-in's own components also
        // their public read-write properties. Other reference fields keep the new instance's own value.
        static void CopyData(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly) continue;
                object value;
                if (TryCopy(f.FieldType, f.GetValue(from), map, out value))
                    f.SetValue(to, value);
            }
            foreach (PropertyInfo p in from.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type owner = p.DeclaringType;
                if (owner.Assembly != typeof(Object).Assembly || owner == typeof(Object) || owner == typeof(Component)
                    || owner == typeof(Behaviour) || !p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0
                    || p.GetSetMethod() == null || p.GetGetMethod() == null)
                    continue;
                object value;
                if (TryCopy(p.PropertyType, p.GetValue(from), map, out value))
                    p.SetValue(to, value);
            }
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
            to.CopyFrom(from);
        }

        static bool TryCopy(Type type, object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (type.IsValueType || type == typeof(string))
                return true;
            if (typeof(Object).IsAssignableFrom(type))
            {
                copy = Remap(value, map);
                return true;
            }
            if (type.IsArray && IsPlain(type.GetElementType()))
            {
                if (value == null) return true;
                var source = (Array)value;
                var array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    array.SetValue(Remap(source.GetValue(i), map), i);
                copy = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsPlain(type.GetGenericArguments()[0]))
            {
                if (value == null) return true;
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(Remap(item, map));
                copy = list;
                return true;
            }
            return false;
        }

        static bool IsPlain(Type type)
        {
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object clone;
            if (value is Object o && map.TryGetValue(o, out clone))
                return clone;
            return value;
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

        /// The components (T may be a base class or interface; or GameObjects) of the scene's active objects.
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
