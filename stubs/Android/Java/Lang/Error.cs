// Stands in for Java.Lang.Error (java.lang.Error).
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// JniPeerMembers is not overridden here, so it names java/lang/Throwable, unlike
    /// Xamarin.Android, where it names java/lang/Error.
    /// </summary>
    public class Error : Throwable
    {
        public Error()
        {
        }

        public Error(string message) : base(message)
        {
        }

        protected Error(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
