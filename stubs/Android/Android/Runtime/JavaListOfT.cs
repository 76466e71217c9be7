// Stands in for Android.Runtime.JavaList<T>: between a java.util.List and a managed list of T. A list read from
// Java is a managed copy of its elements.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
    public static class JavaList<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            return JavaList.Read(handle, transfer, typeof(T))?.Cast<T>().ToList();
        }

        public static IntPtr ToLocalJniHandle(IList<T> items)
        {
            return items == null ? IntPtr.Zero : JavaList.ToLocalJniHandle(items.ToList());
        }
    }
}
