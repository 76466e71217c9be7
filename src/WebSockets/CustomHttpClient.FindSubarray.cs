/*
 * A linear byte search: each start position is compared against the whole needle.
 */
using System;
using System.Collections.Generic;

namespace WebSockets
{
    public sealed partial class CustomHttpClient
    {
        /// <summary>
        /// Index of the first occurrence of needle in haystack, or -1.
        /// </summary>
        private static int FindSubarray(IList<byte> haystack, ArraySegment<byte> needle)
        {
            // An empty needle matches at 0; a needle longer than the haystack skips the loop and
            // gives -1.
            for (var i = 0; i <= haystack.Count - needle.Count; i++)
            {
                var j = 0;
                while (j < needle.Count && haystack[i + j] == needle.Array[needle.Offset + j])
                    j++;
                if (j == needle.Count)
                    return i;
            }

            return -1;
        }
    }
}
