// Stands in for Java.Lang.Float: a boxed Java float.
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Float", DoNotGenerateAcw = true)]
    public sealed class Float : Object
    {
        internal Float(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public float FloatValue() => Convert.ToSingle(JavaObject.Value);
    }
}
