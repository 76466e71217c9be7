// Stands in for Java.Lang.Exception (java.lang.Exception).
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// JniPeerMembers is not overridden here, so it names java/lang/Throwable, unlike
    /// Xamarin.Android, where it names java/lang/Exception.
    /// </summary>
    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        protected Exception(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
