using System;

namespace Core.Network
{
    public interface IProxyStatusMonitor
    {
        /// <summary>
        /// The device's HTTP proxy as "host:port"; null when it uses none.
        /// </summary>
        string ProxyAddress { get; }

        event Action ProxyChanged;
    }
}
