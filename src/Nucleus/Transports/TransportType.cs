/*
 * Transport kinds: WebSocket, the default value 0, or HTTP long polling.
 */
namespace Nucleus.Transports
{
    public enum TransportType
    {
        WebSocket = 0,
        HttpLongPolling = 1
    }
}
