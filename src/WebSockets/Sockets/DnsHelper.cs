/*
 * Resolves a host name to all of its addresses and pairs each address with the given port, keeping
 * the resolver's order. A SocketException from resolution is rethrown as a CustomSocketException
 * that carries the mapped error code. Other exceptions pass through unchanged.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace WebSockets.Sockets
{
    internal static class DnsHelper
    {
        public static async Task<IPEndPoint[]> ResolveAsync(string host, int port)
        {
            try
            {
                IPAddress[] hostAddresses = await Dns.GetHostAddressesAsync(host);

                // If the lookup returns an empty address list, the result is an empty array rather
                // than an exception.
                IPEndPoint[] ipEndpoints = new IPEndPoint[hostAddresses.Length];
                for (int i = 0; i < hostAddresses.Length; i++)
                {
                    IPEndPoint ipEndpoint = new IPEndPoint(hostAddresses[i], port);
                    ipEndpoints[i] = ipEndpoint;
                }

                return ipEndpoints;
            }
            catch (SocketException e)
            {
                CustomSocketError socketError = e.SocketErrorCode.ToCustomSocketError();

                throw new CustomSocketException($"DNS resolve failed: {e.Message}, Error Code: {socketError}", socketError);
            }
        }
    }
}
