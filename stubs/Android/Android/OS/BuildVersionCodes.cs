// Stands in for Android.OS.BuildVersionCodes: the Android API levels.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        IceCreamSandwich = 14,
        Kitkat = 19,
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
    }
}
