using Framework.Entities;

namespace Framework.ItemSystem
{
    /// <summary>
    /// Base for actions that hand an item over.
    /// </summary>
    public class ItemTransfer : CoreAction
    {
        private Itemlike item;

        public ItemTransfer(CoreBehaviour sender, Itemlike item) : base(sender)
        {
            this.item = item;
        }

        public Itemlike GetItem()
        {
            return item;
        }
    }
}
