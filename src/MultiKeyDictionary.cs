using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// Reading a missing key1 adds and returns an empty inner dictionary, so reads never throw but
    /// do grow the map.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            //if not contain create it!
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> result;
            TryGetValue(key, out result);
            return result;
        }
    }

    /// <summary>
    /// Unlike the indexer, this adds nothing for a missing key1.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> result;
        TryGetValue(key1, out result);
        if (result == null) { return false; } //there is no key1

        return result.ContainsKey(key2); //check if result has key2
    }
}
