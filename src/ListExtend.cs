using System;
using System.Collections.Generic;

/// <summary>List lookups by a condition.</summary>
public static class ListExtend
{
    /// <summary>True when some element of list meets match.</summary>
    public static bool R2Container<T>(this List<T> list, Predicate<T> match)
    {
        return list != null && list.Exists(match);
    }
}
