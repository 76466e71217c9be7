/*
 * Plain GET request; its target is the URI's path and query inherited from HttpRequest.
 */
using System;

namespace WebSockets
{
    public class HttpGetRequest : HttpRequest
    {
        public HttpGetRequest(Uri requestUri) : base(requestUri)
        { }

        protected override string MethodName => "GET";
    }
}
