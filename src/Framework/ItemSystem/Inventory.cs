using System.Collections.Generic;
using UnityEngine;
using Framework.Entities;

namespace Framework.ItemSystem
{
    [AddComponentMenu("Scripts/Framework/Item System/Inventory")]
    public class Inventory : CoreBehaviour
    {
        /// <summary>
        /// The held items, set by the scene.
        /// </summary>
        public List<Item> items = new List<Item>();

        protected override void InnerStart()
        {
            // Sent in Start, as Attributes does, so that sibling components have registered their
            // handlers before the inventory is exposed.
            SelfInteract(new ExposeInventory(this));
        }

        /// <summary>
        /// The first held item with that name, or null.
        /// </summary>
        public Itemlike GetItem(string name)
        {
            foreach (Item item in items)
            {
                if (item.GetName() == name)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
