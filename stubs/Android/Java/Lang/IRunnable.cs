// Stands in for Java.Lang.IRunnable: java.lang.Runnable.
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Runnable", "", "Java.Lang.IRunnableInvoker")]
    public interface IRunnable : IJavaObject
    {
        [Register("run", "()V", "GetRunHandler:Java.Lang.IRunnableInvoker")]
        void Run();
    }
}
