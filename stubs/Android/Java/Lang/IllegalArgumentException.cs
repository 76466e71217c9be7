// Stands in for Java.Lang.IllegalArgumentException (java.lang.IllegalArgumentException).
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// JniPeerMembers is not overridden here, so it names java/lang/Throwable, unlike
    /// Xamarin.Android, where it names java/lang/IllegalArgumentException.
    /// </summary>
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException()
        {
        }

        public IllegalArgumentException(string message) : base(message)
        {
        }

        protected IllegalArgumentException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
