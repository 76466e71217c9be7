using System;
using System.IO;
using System.Threading.Tasks;

namespace WebSockets.Sockets
{
    public interface ISocket : IDisposable
    {
        /// <summary>
        /// Null until a connect succeeds.
        /// </summary>
        Stream Stream { get; }

        TimeSpan? ReceiveTimeout { get; set; }

        TimeSpan? SendTimeout { get; set; }

        Task ConnectAsync(string hostNameOrAddress, int port);

        Task DisconnectAsync();

        void Close();
    }
}
