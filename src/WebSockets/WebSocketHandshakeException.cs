namespace WebSockets
{
    public sealed class WebSocketHandshakeException : WebSocketException
    {
        public WebSocketHandshakeException(string message, WebSocketHandshakeRequest request, HttpResponse response) : base(message)
        {
            Request = request;
            Response = response;
        }

        public WebSocketHandshakeRequest Request { get; }

        public HttpResponse Response { get; }
    }
}
