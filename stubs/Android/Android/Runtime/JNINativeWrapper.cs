// Stands in for Android.Runtime.JNINativeWrapper: wraps a delegate that Java calls; the stand-in VM calls managed
// code directly, so the delegate is used as it is.
using System;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }
}
