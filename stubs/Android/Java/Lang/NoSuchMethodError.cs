// Stands in for Java.Lang.NoSuchMethodError (java.lang.NoSuchMethodError: a Java method that no class of the object has).
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class NoSuchMethodError : Error
    {
        public NoSuchMethodError()
        {
        }

        public NoSuchMethodError(string message) : base(message)
        {
        }

        protected NoSuchMethodError(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
