namespace Framework.ItemSystem
{
    /// <summary>
    /// Item type ids, as an item definition gives them.
    /// </summary>
    public static class ItemType
    {
        /// <summary>
        /// An item type id.
        /// </summary>
        public struct Id
        {
        }
    }
}
