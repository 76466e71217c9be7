/*
 * Manufacturer strings compared exactly against the device's reported manufacturer to choose a
 * fallback badge manager.
 */
namespace Slots.Android.Common.Badges.Helpers
{
    public class PhoneManufacturer
    {
        public const string Zuk = "ZUK";
        public const string Vivo = "VIVO";
        public const string Zte = "ZTE";
    }
}
