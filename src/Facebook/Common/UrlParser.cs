/*
 * Reads key/value pairs from everything after the first '?' or '#' in a URL and exposes them as a
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Common
{
    public class UrlParser
    {
        private readonly Dictionary<string, string> _map;

        public UrlParser(string url)
        {
            var begin = url.IndexOfAny(new[] {'?', '#'});
            if (begin != -1)
            {
                var end = url.Length;
                var queryParamString = url.Substring(begin + 1, end - begin - 1);
                // Splitting on both '&' and '#' puts query and fragment pairs into one map, so
                // "cb?a=1#t=x" gives a=1 and t=x. Keys and values are unescaped, and a key without
                // '=' maps to "". Text after a second '=' is dropped, and a repeated key makes
                // ToDictionary throw.
                _map = queryParamString.Split(new[] {'&', '#'}, options: StringSplitOptions.RemoveEmptyEntries)
                    .Select(v => v.Split('='))
                    .ToDictionary(
                        s => Uri.UnescapeDataString(s[0]),
                        s => Uri.UnescapeDataString(s.Length > 1 ? s[1] : string.Empty));
            }
            else
            {
                // With no '?' or '#' the map is empty.
                _map = new Dictionary<string, string>(0);
            }
        }

        public Dictionary<string, string> Pairs
        {
            get { return _map; }
        }
    }
}
