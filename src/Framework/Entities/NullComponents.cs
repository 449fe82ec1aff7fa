/*
 * Registry of prototype components keyed by CoreBehaviour subtype. Get hands out a clone of the
 * registered prototype, cast to the requested type. NullComponentsLocator pairs the registry with
 * NullNullComponents in a ServiceLocator, the same pattern CoreBehaviour uses for ActionMediator.
 */
using System.Collections.Generic;
using UnityEngine;
using Framework.Sharing;

namespace Framework.Entities
{
    /*
     * Classes
     */
    public class NullComponents
    {
        public Dictionary<System.Type, NullComponentlike> nullComponents;

        public NullComponents()
        {
            nullComponents = new Dictionary<System.Type, NullComponentlike>();
        }

        public void Register<EntityComponentType>(NullComponentlike nullComponent) where EntityComponentType : CoreBehaviour
        {
            if (nullComponents.ContainsKey(typeof(EntityComponentType)))
            {
                // The message names the prototype's runtime type, not EntityComponentType, which
                // is the actual key.
                throw new System.ArgumentException("Entity component: " + nullComponent.GetType().Name + " already registered with NullComponents.");
            }

            nullComponents.Add(typeof(EntityComponentType), nullComponent);
        }

        public EntityComponentType Get<EntityComponentType>() where EntityComponentType : CoreBehaviour
        {
            if (!nullComponents.ContainsKey(typeof(EntityComponentType)))
            {
                throw new System.ArgumentException("Entity component: " + typeof(EntityComponentType).Name + " has not yet been registered with NullComponents");
            }

            // Each call returns a new clone. The cast throws InvalidCastException if Clone returns
            // something other than EntityComponentType.
            return (EntityComponentType)nullComponents[typeof(EntityComponentType)].Clone();
        }
    }

    public class NullComponentsLocator : ServiceLocator<NullComponents, NullNullComponents>
    {
    }

    public class NullNullComponents : NullComponents
    {
    }
}
