// Stands in for Java.Lang.NullPointerException (java.lang.NullPointerException: a call on a null Java reference).
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class NullPointerException : RuntimeException
    {
        public NullPointerException()
        {
        }

        public NullPointerException(string message) : base(message)
        {
        }

        protected NullPointerException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
