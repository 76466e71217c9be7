/*
 * Mutable description of an outgoing request: method and URL fixed at construction, headers as a
 * multi-value dictionary, plus optional body and timeout.
 */
using System;
using System.Collections.Generic;

namespace GartaVan.Request
{
    public class HttpRequest
    {
        public HttpRequest(HttpMethod method, string url)
        {
            HttpMethod = method;
            Url = url;
            // Starts empty so the header extensions can add to it without a null check.
            Headers = new Dictionary<string, ICollection<string>>();
        }

        public HttpMethod HttpMethod { get; }

        public IDictionary<string, ICollection<string>> Headers { get; }

        public string Url { get; }

        public RequestContent Content { get; set; }

        /// <summary>
        /// Defaults to TimeSpan.Zero when never set.
        /// </summary>
        public TimeSpan Timeout { get; set; }
    }
}
