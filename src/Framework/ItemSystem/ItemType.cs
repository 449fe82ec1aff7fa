namespace Framework.ItemSystem
{
    /// <summary>
    /// Item type ids, made the way StatType makes its ids.
    /// </summary>
    public static class ItemType
    {
        /// <summary>
        /// An item type id is just an integer. Only this assembly can create one, through the
        /// internal constructor.
        /// </summary>
        public struct Id
        {
            internal Id(int value) { this.value = value; }
            public override string ToString() => string.Empty + value;
            int value;
        }
    }
}
