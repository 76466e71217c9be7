using System;
using Android.Content;
using Android.Net;
using Monosyne.Threading;

namespace Core.Network
{
    /// <summary>
    /// Listens for the system's connectivity broadcasts from construction on and passes each change
    /// to the thread environment.
    /// </summary>
    public class NetworkStatusMonitor : BroadcastReceiver, INetworkStatusMonitor
    {
        private readonly IThreadEnvironment _threadEnvironment;

        public NetworkStatusMonitor(Context context, IThreadEnvironment threadEnvironment)
        {
            _threadEnvironment = threadEnvironment;
            context.RegisterReceiver(this, new IntentFilter(ConnectivityManager.ConnectivityAction));
        }

        public event Action NetworkChanged;

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action != ConnectivityManager.ConnectivityAction)
                return;

            _threadEnvironment.MarshalAsync(() => NetworkChanged?.Invoke());
        }
    }
}
