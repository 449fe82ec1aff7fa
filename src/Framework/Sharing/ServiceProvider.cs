/*
 * Registers new ActionMediator and ItemDefinitions instances with their service locators in Awake,
 * before other objects' Start methods can ask for them.
 */
using UnityEngine;
using Framework.Sharing;
using Framework.InteractionSystem;
using Framework.ItemSystem;
using Framework.Entities;

namespace Framework.Sharing
{
    public class ServiceProvider : MonoBehaviour
    {
        protected void Awake()
        {
            ServiceLocator<ActionMediator, NullActionMediator>.Provide(new ActionMediator());
            ServiceLocator<ItemDefinitions, NullItemDefinitions>.Provide(new ItemDefinitions());
        }
    }
}
