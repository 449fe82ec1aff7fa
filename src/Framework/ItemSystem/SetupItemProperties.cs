using Framework.ActorComponents;
using Framework.Entities;

namespace Framework.ItemSystem
{
    /// <summary>
    /// Sent by an ItemSlot to the object it spawned for an item, with the item; the slot is its sender.
    /// </summary>
    public class SetupItemProperties : ItemTransfer
    {
        public SetupItemProperties(CoreBehaviour sender, Itemlike item, ItemSlot slot) : base(sender, item)
        {
        }
    }
}
