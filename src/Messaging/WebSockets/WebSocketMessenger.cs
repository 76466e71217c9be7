using System.Threading.Tasks;
using WebSockets;

namespace Messaging.WebSockets
{
    /// <summary>
    /// Raw messenger of the messages a web socket message client receives. It listens from the
    /// start, so messages that come before the first subscriber are kept for replay.
    /// </summary>
    public class WebSocketMessenger : RawMessengerBase<WebSocketMessage>
    {
        private readonly IWebSocketMessageClient _client;

        public WebSocketMessenger(IWebSocketMessageClient client, AmbientTaskFactory<Task<bool>> ambientTaskFactory) : base(ambientTaskFactory)
        {
            _client = client;
            _client.MessageReceived += OnClientMessageReceived;
        }

        protected override Task Initialize()
        {
            return Task.CompletedTask;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _client.MessageReceived -= OnClientMessageReceived;
            base.Dispose(disposing);
        }

        private void OnClientMessageReceived(IWebSocketMessageClient client, WebSocketMessage message)
        {
            OnMessageReceived(message);
        }
    }
}
