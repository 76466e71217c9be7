// Stands in for Android.Telephony.PhoneType: the device's phone radio.
namespace Android.Telephony
{
    public enum PhoneType
    {
        None = 0,
        Gsm = 1,
        Cdma = 2,
        Sip = 3,
    }
}
