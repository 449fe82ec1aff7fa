/*
 * Item instance contract: its definition can be set, it has an owner GameObject, and it has hooks
 * for entering and leaving an inventory.
 */
using UnityEngine;

namespace Framework.ItemSystem
{
    public interface Itemlike : ItemDefinitionlike
    {
        void SetDefinition(ItemDefinitionlike definition);
        GameObject GetOwner();
        void SetOwner(GameObject owner);
        void LeaveInventory();
        void EnterInventory();
    }
}
