// Stands in for Android.Net.ConnectivityType: the kinds of network.
namespace Android.Net
{
    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
        Ethernet = 9,
    }
}
