using System.Collections.Generic;

namespace Framework.DataStructures
{
    /// <summary>
    /// A list of values per key. A value may sit under several keys, and a key whose list runs
    /// empty is dropped.
    /// </summary>
    public class ListMap<Key, Value>
    {
        private Dictionary<Key, List<Value>> lists;

        public ListMap()
        {
            lists = new Dictionary<Key, List<Value>>();
        }

        /// <summary>
        /// The list is the stored one, not a copy.
        /// </summary>
        public List<Value> this[Key key]
        {
            get { return lists[key]; }
        }

        /// <summary>
        /// Appends even when the value is already under the key, so it can be listed twice.
        /// </summary>
        public void Add(Key key, Value value)
        {
            if (!lists.ContainsKey(key))
            {
                lists.Add(key, new List<Value>());
            }

            lists[key].Add(value);
        }

        public bool ContainsKey(Key key)
        {
            return lists.ContainsKey(key);
        }

        public bool Contains(Value value)
        {
            foreach (List<Value> list in lists.Values)
            {
                if (list.Contains(value))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes every occurrence of the value under every key.
        /// </summary>
        public void Remove(Value value)
        {
            foreach (Key key in new List<Key>(lists.Keys))
            {
                lists[key].RemoveAll(listed => EqualityComparer<Value>.Default.Equals(listed, value));

                if (lists[key].Count == 0)
                {
                    lists.Remove(key);
                }
            }
        }
    }
}
