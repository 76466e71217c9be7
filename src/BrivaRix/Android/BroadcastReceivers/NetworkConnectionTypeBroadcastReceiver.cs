/*
 * Turns the system connectivity-change broadcast into a ConnectionTypeChangedEvent on the shared
 * event aggregator. MainActivity registers it once the game is initialized and unregisters it on
 * destroy.
 */
namespace BrivaRix.Android.BroadcastReceivers
{
    using BrivaRix.Android;
    using global::Android.Content;
    using Slots.Common;
    using Slots.Common.Events;
    
    public class NetworkConnectionTypeBroadcastReceiver : BroadcastReceiver
    {
        private readonly IEventAggregator _eventAggregator;

        public NetworkConnectionTypeBroadcastReceiver(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Any other action returns early, so only connectivity broadcasts publish an event.
            if (intent.Action != global::Android.Net.ConnectivityManager.ConnectivityAction)
            {
                return;
            }

            // With a null aggregator the call does nothing. The returned task is not awaited.
            _eventAggregator?.SendMessageAsync<ConnectionTypeChangedEvent>();
        }
    }
}
