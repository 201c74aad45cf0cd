/*
 * Adds a lazy sequence operator that yields items while a predicate holds, also yields the first
 * item that fails it, and then stops.
 */
using System.Collections.Generic;
using System;

namespace Obbera.BusinessObjects.Measurement
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> TakeWhileIncluding<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            foreach (var item in items)
            {
                // The item is yielded before the test, which is how the failing item gets
                // included: with the test x < 3 over 1, 2, 5, 1 the result is 1, 2, 5.
                yield return item;

                if (!predicate(item))
                {
                    yield break;
                }
            }
        }
    }
}
