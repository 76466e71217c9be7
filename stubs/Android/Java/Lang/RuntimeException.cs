// Stands in for Java.Lang.RuntimeException (java.lang.RuntimeException).
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// JniPeerMembers is not overridden here, so it names java/lang/Throwable, unlike
    /// Xamarin.Android, where it names java/lang/RuntimeException.
    /// </summary>
    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }

        protected RuntimeException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
