using System.Text;

namespace WebSockets
{
    public static class WebSocketMessageExtensions
    {
        /// <summary>
        /// The close reason of a close message as UTF-8 text; empty when there is none.
        /// </summary>
        public static string GetReasonText(this WebSocketMessage closeMessage)
        {
            var payload = closeMessage.BinaryPayload;
            return payload.Array == null ? string.Empty : Encoding.UTF8.GetString(payload.Array, payload.Offset, payload.Count);
        }

        public static string ToCloseStatusString(this WebSocketCloseStatus? closeStatus)
        {
            return closeStatus.HasValue ? closeStatus.Value + " (" + (int) closeStatus.Value + ")" : "(none)";
        }
    }
}
