// Stands in for Java.Lang.NoSuchFieldError (java.lang.NoSuchFieldError: a Java field that the class lacks).
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class NoSuchFieldError : Error
    {
        public NoSuchFieldError()
        {
        }

        public NoSuchFieldError(string message) : base(message)
        {
        }

        protected NoSuchFieldError(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
