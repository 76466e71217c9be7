/*
 * Splits a query string on '&' and '=' into unescaped key-value pairs, once, in the constructor.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Facebook.Common
{
    public class QueryParser
    {
        private readonly string _query;
        private readonly Dictionary<string, string> _map;

        public QueryParser(string query)
        {
            _query = query;
            // A pair without '=' throws IndexOutOfRangeException, a repeated key throws
            // ArgumentException, and text after a second '=' is dropped.
            _map = _query.Split('&')
                .ToDictionary(s => Uri.UnescapeDataString(s.Split('=')[0]), s => Uri.UnescapeDataString(s.Split('=')[1]));
        }

        public Dictionary<string, string> Pairs => _map;
    }
}
