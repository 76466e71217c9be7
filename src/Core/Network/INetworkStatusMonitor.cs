using System;

namespace Core.Network
{
    public interface INetworkStatusMonitor
    {
        /// <summary>
        /// Raised on the monitor's thread each time the device's network changes.
        /// </summary>
        event Action NetworkChanged;
    }
}
