// Stands in for Java.Lang.IRunnableInvoker: a Java Runnable seen from managed code.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Runnable", DoNotGenerateAcw = true)]
    internal sealed class IRunnableInvoker : Object, IRunnable
    {
        public IRunnableInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public void Run() => JavaVm.Invoke(JavaObject, "run", "()V", new object[0], true);
    }
}
