// Stand-in for the Unity engine: the AddComponentMenu and RequireComponent attributes, only what src/ calls. Not the engine's code.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName)
        {
            this.menuName = menuName;
        }

        public string menuName { get; private set; }
    }

    /// GameObject.AddComponent adds the required component first when the object lacks it.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type requiredComponent)
        {
            type = requiredComponent;
        }

        public Type type { get; private set; }
    }
}
