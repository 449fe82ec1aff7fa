// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and the life-cycle messages, only what src/, the start and the tests call. Not the engine's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        // Life-cycle state: Awake sent, OnEnable sent (and still enabled and active since), Start sent, Start waiting.
        internal bool awoken, live, started, startQueued, dying;

        internal static Component Create(Type type, GameObject gameObject)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = gameObject;
            // As the engine's serialiser does, a public string field starts empty, never null.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.FieldType == typeof(string) && field.GetValue(c) == null)
                    field.SetValue(c, "");
            return c;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        internal virtual bool IsEnabled
        {
            get { return true; }
        }

        /// Sends Awake the first time the object is active, then OnEnable each time it comes alive (enabled and active).
        internal void Refresh()
        {
            if (destroyed) return;
            if (!awoken && !dying && owner.activeInHierarchy)
            {
                awoken = true;
                Messages.Send(this, "Awake");
            }
            bool shouldLive = !destroyed && !dying && IsEnabled && owner.activeInHierarchy;
            if (shouldLive && !live)
            {
                live = true;
                if (!started && !startQueued)
                {
                    startQueued = true;
                    Messages.pendingStarts.Add(this);
                }
                Messages.Send(this, "OnEnable");
            }
            else if (!shouldLive && live)
            {
                live = false;
            }
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// Setting it true sends OnEnable when the object is active.
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Refresh();
            }
        }

        internal override bool IsEnabled
        {
            get { return isEnabled; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// Stand-in only: finds and sends the life-cycle messages by name, on MonoBehaviours only.
    internal static class Messages
    {
        internal static readonly List<Component> pendingStarts = new List<Component>();

        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// The parameterless method of that name, on the class or its bases (most-derived first), whatever its access.
        internal static MethodInfo Find(Type type, string name)
        {
            MethodInfo found;
            if (cache.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            cache[(type, name)] = found;
            return found;
        }

        internal static MethodInfo FindWithArgument(Type type, string name, object argument)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (argument == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(argument)))
                        return m;
                }
            }
            return null;
        }

        internal static void Send(Component c, string name)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = Find(c.GetType(), name);
            if (m != null) Invoke(c, m, null);
        }

        /// As the engine does, an exception in a message is logged as an error and the frame goes on.
        internal static void Invoke(Component c, MethodInfo m, object[] arguments)
        {
            try
            {
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine(e);
            }
        }

        /// Runs waiting Starts of components still enabled and active, again while Starts add new ones.
        internal static void RunPendingStarts()
        {
            while (pendingStarts.Count > 0)
            {
                Component[] batch = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (Component c in batch)
                {
                    c.startQueued = false;
                    if (c.destroyed || c.started || !c.live) continue;
                    c.started = true;
                    Send(c, "Start");
                }
            }
        }

        /// Sends the message to every started, enabled MonoBehaviour of the scene's active objects, from a snapshot.
        internal static void SendToAll(string name)
        {
            var targets = new List<KeyValuePair<Component, MethodInfo>>();
            foreach (GameObject go in GameObject.scene)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is MonoBehaviour) || !c.live || !c.started) continue;
                    MethodInfo m = Find(c.GetType(), name);
                    if (m != null) targets.Add(new KeyValuePair<Component, MethodInfo>(c, m));
                }
            }
            foreach (var target in targets)
            {
                Component c = target.Key;
                if (c.destroyed || !c.live) continue;
                Invoke(c, target.Value, null);
            }
        }
    }
}
