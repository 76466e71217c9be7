using System;
using System.Collections.Generic;

namespace Core.Http
{
    public static class UriUtil
    {
        /// <summary>
        /// The parameters of an address's query (after '?', up to '#'), or of a bare query. A
        /// key without '=' gets an empty value; the first of a repeated key wins. Values are
        /// unescaped unless decode is false.
        /// </summary>
        public static Dictionary<string, string> ParseQueryString(string uri, bool decode = true)
        {
            var result = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(uri))
            {
                return result;
            }

            var query = uri;
            var fragmentStart = query.IndexOf('#');
            if (fragmentStart >= 0)
            {
                query = query.Substring(0, fragmentStart);
            }

            var queryStart = query.IndexOf('?');
            if (queryStart >= 0)
            {
                query = query.Substring(queryStart + 1);
            }
            else if (query.Contains("://"))
            {
                return result;
            }

            foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var separator = pair.IndexOf('=');
                var key = separator >= 0 ? pair.Substring(0, separator) : pair;
                var value = separator >= 0 ? pair.Substring(separator + 1) : string.Empty;
                if (decode)
                {
                    key = Uri.UnescapeDataString(key.Replace('+', ' '));
                    value = Uri.UnescapeDataString(value.Replace('+', ' '));
                }

                if (key.Length > 0 && !result.ContainsKey(key))
                {
                    result.Add(key, value);
                }
            }

            return result;
        }
    }
}
