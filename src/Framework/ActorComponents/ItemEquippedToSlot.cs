/*
 * Message that carries the item object an item slot has just spawned and attached.
 */
using Framework.Entities;
using UnityEngine;

namespace Framework.ActorComponents
{
    public class ItemEquippedToSlot : CoreAction
    {
        public GameObject itemGameObject;

        public ItemEquippedToSlot(CoreBehaviour sender, GameObject itemGameObject) : base(sender)
        {
            this.itemGameObject = itemGameObject;
        }
    }
}
