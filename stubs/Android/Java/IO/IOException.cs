// Stands in for Java.IO.IOException (java.io.IOException).
using System;
using Android.Runtime;

namespace Java.IO
{
    /// <summary>
    /// JniPeerMembers is not overridden here, so it names java/lang/Throwable, unlike
    /// Xamarin.Android, where it names java/io/IOException.
    /// </summary>
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message)
        {
        }

        protected IOException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
