/*
 * Pairs each element of a sequence with its zero-based position, so a loop gets both without a
 * counter.
 */
using System.Collections.Generic;
using System.Linq;

namespace TELSALIA.Core.Forms.Extensions
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<(T Item, int Index)> WithIndex<T>(this IEnumerable<T> source)
         => source.Select((item, index) => (item, index));
    }
}
