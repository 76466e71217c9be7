// Stands in for Android.Telephony.TelephonyManager: the stand-in device has no phone radio and no SIM.
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        public PhoneType PhoneType => PhoneType.None;

        public string NetworkOperatorName => string.Empty;

        public string NetworkOperator => string.Empty;

        public string DeviceId => null;
    }
}
