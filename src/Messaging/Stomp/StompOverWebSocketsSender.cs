/*
 * Sends STOMP frames over a WebSocket connection: each frame is serialized by StompFrameConverter
 * to its string form, logged at debug level and sent as a text message with the caller's
 * cancellation token, and the connection's send task is returned.
 */
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace Messaging.Stomp
{
    public class StompOverWebSocketsSender : IStompSender
    {
        private readonly WebSockets.IWebSocketConnection _webSocketConnection;
        private readonly StompFrameConverter _frameConverter = new StompFrameConverter();

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(StompOverWebSocketsSender));

        public StompOverWebSocketsSender(WebSockets.IWebSocketConnection webSocketConnection)
        {
            _webSocketConnection = webSocketConnection;
        }

        public Task SendStompFrame(Frames.StompFrameBase stompFrame, CancellationToken cancellationToken = default(CancellationToken))
        {
            Log.Debug(Logging.Category, "Sending STOMP frame through websockets: " + stompFrame);

            var frameString = _frameConverter.GetFrameString(stompFrame);

            return _webSocketConnection.SendTextMessageAsync(frameString, cancellationToken);
        }
    }
}
