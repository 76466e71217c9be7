// Stands in for Android.Net.ConnectivityManager: the broadcast action of a change of network, and the network in
// use (the host's wired one).
namespace Android.Net
{
    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        public NetworkInfo ActiveNetworkInfo => new NetworkInfo(ConnectivityType.Ethernet);
    }
}
