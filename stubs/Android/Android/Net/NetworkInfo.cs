// Stands in for Android.Net.NetworkInfo: the kind of a network.
namespace Android.Net
{
    public class NetworkInfo : Java.Lang.Object
    {
        public NetworkInfo(ConnectivityType type)
        {
            Type = type;
        }

        public ConnectivityType Type { get; }
    }
}
