using System;
using Android.Content;
using Monosyne.Threading;

namespace Core.Network
{
    /// <summary>
    /// Reads the device's proxy setting at start and again after every network change, and tells
    /// when it differs from before.
    /// </summary>
    public class ProxyStatusMonitor : IProxyStatusMonitor
    {
        private readonly Context _context;
        private readonly IThreadEnvironment _threadEnvironment;

        public ProxyStatusMonitor(Context context, IThreadEnvironment threadEnvironment, INetworkStatusMonitor networkStatusMonitor)
        {
            _context = context;
            _threadEnvironment = threadEnvironment;
            ProxyAddress = ReadProxyAddress();
            networkStatusMonitor.NetworkChanged += OnNetworkChanged;
        }

        public string ProxyAddress { get; private set; }

        public event Action ProxyChanged;

        private void OnNetworkChanged()
        {
            var address = ReadProxyAddress();
            if (address == ProxyAddress)
                return;

            ProxyAddress = address;
            _threadEnvironment.Marshal(() => ProxyChanged?.Invoke());
        }

        /// <summary>
        /// No host, or no valid port, means no proxy.
        /// </summary>
        private string ReadProxyAddress()
        {
            var host = global::Android.Net.Proxy.GetHost(_context);
            var port = global::Android.Net.Proxy.GetPort(_context);
            return string.IsNullOrEmpty(host) || port <= 0 ? null : host + ":" + port;
        }
    }
}
