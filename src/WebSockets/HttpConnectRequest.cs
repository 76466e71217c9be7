using System;

namespace WebSockets
{
    public class HttpConnectRequest : HttpRequest
    {
        private const string ProxyAuthorizationHeader = "Proxy-Authorization";

        /// <summary>
        /// Reading returns null when the header is unset; setting adds the header or replaces it.
        /// </summary>
        public string ProxyAuthorization
        {
            get { return Headers[ProxyAuthorizationHeader]; }
            set { Headers[ProxyAuthorizationHeader] = value; }
        }

        public HttpConnectRequest(Uri requestUri) : base(requestUri)
        { }

        protected override string MethodName => "CONNECT";
        
        protected override string RequestUriString => RequestUri.Host + ":" + RequestUri.Port;
    }
}
