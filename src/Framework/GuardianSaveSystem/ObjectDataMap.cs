using System.Collections.Generic;

namespace Framework.GuardianSaveSystem
{
    /// <summary>
    /// Saved values by key.
    /// </summary>
    public class ObjectDataMap
    {
        private Dictionary<string, object> data = new Dictionary<string, object>();

        /// <summary>
        /// A second Add under the same key replaces the value.
        /// </summary>
        public void Add(string key, object value)
        {
            data[key] = value;
        }

        /// <summary>
        /// Throws when the key was never added or its value is not a DataType.
        /// </summary>
        public DataType Get<DataType>(string key)
        {
            return (DataType)data[key];
        }
    }
}
