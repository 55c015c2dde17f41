using System.Collections.Generic;

/// <summary>Dictionary lookups that give the default value (null for rows) for a missing key.</summary>
public static class DictionaryExtend
{
    public static V Get<K, V>(this Dictionary<K, V> dict, K key)
    {
        V value;
        if (dict != null && key != null && dict.TryGetValue(key, out value))
            return value;
        return default(V);
    }
}
