// Stand-in for the Unity engine: GameObject (the scene's objects, activation, components), only what src/, the start and the tests call. Not the engine's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// Serialises with XmlSerializer: its only public read-write members are name and layer.
    public sealed class GameObject : Object
    {
        /// Stand-in only: the scene's objects in creation order (registered prefabs are not in it).
        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool isPrefab;
        internal bool dying;
        bool active;
        Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            this.active = active;
            ownTransform = (Transform)AddComponentQuietly(typeof(Transform));
            inScene = true;
            scene.Add(this);
        }

        public int layer { get; set; }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        internal bool activeInHierarchy
        {
            get
            {
                if (destroyed || dying || !inScene || !active) return false;
                Transform parent = ownTransform.parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || active == value) return;
            active = value;
            Refresh();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in scene)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        // ---- Components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// Awake and OnEnable run at once if this object is active (a RequireComponent adds nothing).
        internal Component AddComponent(Type type)
        {
            if (destroyed) return null;
            Component c = AddComponentQuietly(type);
            c.Refresh();
            return c;
        }

        internal Component AddComponentQuietly(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("Cannot add " + type + " as a component.");
            Component c = Component.Create(type, this);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t)
                    return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        /// Stand-in only: calls, on every enabled MonoBehaviour of this object, its method of that name taking one
        /// parameter that fits the argument (found on the class or its bases, whatever its access).
        internal void SendMessageToComponents(string method, object argument)
        {
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour mb) || !mb.enabled) continue;
                MethodInfo m = Messages.FindWithArgument(c.GetType(), method, argument);
                if (m != null)
                    Messages.Invoke(c, m, new object[] { argument });
            }
        }

        // ---- Activation and destruction ----

        /// Sends Awake and OnEnable wherever this object's subtree changed state.
        internal void Refresh()
        {
            foreach (Component c in components.ToArray())
                c.Refresh();
            foreach (Transform child in ownTransform.children.ToArray())
                child.gameObject.Refresh();
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            MarkDying();
            Refresh();
            SendDestroy();
            Transform parent = ownTransform.parent;
            if (!ReferenceEquals(parent, null))
                parent.children.Remove(ownTransform);
        }

        void MarkDying()
        {
            dying = true;
            foreach (Transform child in ownTransform.children)
                child.gameObject.MarkDying();
        }

        void SendDestroy()
        {
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                if (c.awoken) Messages.Send(c, "OnDestroy");
                c.destroyed = true;
            }
            foreach (Transform child in ownTransform.children.ToArray())
                child.gameObject.SendDestroy();
            destroyed = true;
            scene.Remove(this);
        }

        internal void RemoveComponentNow(Component c)
        {
            c.dying = true;
            c.Refresh();
            if (c.awoken) Messages.Send(c, "OnDestroy");
            c.destroyed = true;
            components.Remove(c);
        }

        /// Takes this object and its children out of the scene without any message (registered prefabs, Stage.Reset).
        internal void LeaveScene()
        {
            inScene = false;
            scene.Remove(this);
            foreach (Transform child in ownTransform.children)
                child.gameObject.LeaveScene();
        }
    }
}
