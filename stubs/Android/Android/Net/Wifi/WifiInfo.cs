// Stands in for Android.Net.Wifi.WifiInfo: since Android 6 apps are told a fixed hardware address.
namespace Android.Net.Wifi
{
    public class WifiInfo : Java.Lang.Object
    {
        public string MacAddress => "02:00:00:00:00:00";
    }
}
