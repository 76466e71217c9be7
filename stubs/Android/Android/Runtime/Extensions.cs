// Stands in for Android.Runtime.Extensions: JavaCast, the view of a Java object as another of its managed types.
using Java.Interop;

namespace Android.Runtime
{
    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null || instance is TResult result)
                return (TResult) instance;
            return (TResult) Java.Lang.Object.Wrap(JavaVm.Deref(instance.Handle), typeof(TResult));
        }
    }
}
