// Stands in for Android.Net.Wifi.WifiManager: the device's Wi-Fi.
namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        public WifiInfo ConnectionInfo => new WifiInfo();
    }
}
