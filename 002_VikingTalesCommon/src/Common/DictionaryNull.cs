using System.Collections.Generic;

namespace VikingTales.Common.Common
{
    /// <summary>
    /// A dictionary whose indexer gives null for a missing key instead of throwing.
    /// </summary>
    class DictionaryNull<TKey, TValue> : Dictionary<TKey, TValue> where TValue : class
    {
        public new TValue this[TKey key]
        {
            get
            {
                TValue value;
                return TryGetValue(key, out value) ? value : null;
            }
            set { base[key] = value; }
        }
    }
}
