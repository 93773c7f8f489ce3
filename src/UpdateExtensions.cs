/*
 * Adds an Update extension that passes each element of a reference-type sequence to a void
 * callback and returns how many elements it visited.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class UpdateExtensions
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int Update<TSource>(this IEnumerable<TSource> source, Func<TSource> update)
    {
        if (source == null)
            throw new ArgumentNullException("source");
        if (update == null)
            throw new ArgumentNullException("update");
        if (typeof(TSource).IsValueType)
            throw new NotSupportedException("Value types cannot be updated using this method.");
        int n = 0;
        foreach (var element in source)
        {
            update(element);
            ++n;
        }
        return n;
    }

    /// <summary>
    /// Nested delegate that takes one element and returns nothing; inside this class it hides
    /// System.Func, so Update's parameter has this type.
    /// </summary>
    public delegate void Func<TArg0>(TArg0 element);
}
