/*
 * Proxy endpoint value. A default instance has HasProxy false, a null Host and Port 0; only the
 * two-argument constructor sets HasProxy to true.
 */
namespace WebSockets
{
    public struct ProxyInfo
    {
        public readonly bool HasProxy;

        public readonly string Host;

        public readonly int Port;

        public ProxyInfo(string host, int port)
        {
            Host = host;
            Port = port;
            HasProxy = true;
        }

        public override string ToString()
        {
            // Checked first so that a default instance prints "No proxy" instead of ":0".
            if (!HasProxy)
                return "No proxy";
            
            return "Proxy: " + Host + ":" + Port;
        }
    }
}
