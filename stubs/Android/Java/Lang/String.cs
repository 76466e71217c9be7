// Stands in for Java.Lang.String: the managed wrapper of a java.lang.String met as a plain Java object.
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/String", DoNotGenerateAcw = true)]
    public sealed class String : Object
    {
        internal String(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
