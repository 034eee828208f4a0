using System.Collections.Generic;

namespace Ralmevik.iOS.Tools.Extensions
{
    /// <summary>Dictionary helpers the list views call.</summary>
    public static class DictionaryExtensions
    {
        /// <summary>Adds the pair unless the key is already there; the first value for a key stays.</summary>
        public static void SafeAddKeyValuePair<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (!dictionary.ContainsKey(key))
                dictionary.Add(key, value);
        }
    }
}
