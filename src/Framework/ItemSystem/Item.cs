using UnityEngine;

namespace Framework.ItemSystem
{
    /// <summary>
    /// An item known by its name, which ItemSlot also uses to load its prefab. It serves as the
    /// definition of the instances it creates.
    /// </summary>
    public class Item : Itemlike
    {
        private string name;
        private string description = string.Empty;
        private ItemType.Id itemType;
        private GameObject owner;

        public Item(string name)
        {
            this.name = name;
        }

        public string GetName()
        {
            return name;
        }

        public ItemType.Id GetItemType()
        {
            return itemType;
        }

        public string GetDescription()
        {
            return description;
        }

        /// <summary>
        /// A new item with this one's name, type and description, owned by owner.
        /// </summary>
        public Itemlike CreateItemInstance(GameObject owner)
        {
            Item item = new Item(name);
            item.SetDefinition(this);
            item.SetOwner(owner);
            return item;
        }

        /// <summary>
        /// Takes the definition's name, type and description.
        /// </summary>
        public void SetDefinition(ItemDefinitionlike definition)
        {
            name = definition.GetName();
            itemType = definition.GetItemType();
            description = definition.GetDescription();
        }

        public GameObject GetOwner()
        {
            return owner;
        }

        public void SetOwner(GameObject owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A plain item has nothing to do when it leaves an inventory.
        /// </summary>
        public void LeaveInventory()
        {
        }

        /// <summary>
        /// A plain item has nothing to do when it enters an inventory.
        /// </summary>
        public void EnterInventory()
        {
        }
    }
}
