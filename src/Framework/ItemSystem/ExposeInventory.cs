namespace Framework.ItemSystem
{
    public class ExposeInventory : Entities.CoreAction
    {
        public ExposeInventory(Inventory sender) : base(sender)
        {
        }

        /// <summary>
        /// The cast holds because only an Inventory can be the sender.
        /// </summary>
        public Inventory GetInventory()
        {
            return (Inventory)GetSender();
        }
    }
}
