/*
 * Integer constants naming client connection states, from initial through connecting and connected
 * to disconnected.
 */
namespace Nucleus
{
    public static class ClientState
    {
        public const int Initial = 0;
        public const int Connecting = 1;
        public const int Connected = 2;
        public const int ConnectAttemptFailed = 3;
        public const int Disconnecting = 4;
        public const int Disconnected = 5;
    }
}
