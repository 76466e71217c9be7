// Stand-in for Linq.Extras' enumerable extensions: ToList with the capacity given up front.
using System.Collections.Generic;

namespace Linq.Extras
{
    public static class XEnumerable
    {
        public static List<T> ToList<T>(this IEnumerable<T> source, int capacity)
        {
            var list = new List<T>(capacity);
            list.AddRange(source);
            return list;
        }
    }
}
