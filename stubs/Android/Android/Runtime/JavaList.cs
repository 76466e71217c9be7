// Stands in for Android.Runtime.JavaList: between a java.util.List and a managed list. A list read from Java is
// a managed copy of its elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    /// <summary>
    /// Read converts a list handle's elements and deletes the handle unless DoNotTransfer;
    /// ToLocalJniHandle builds a new java/util/ArrayList reference.
    /// </summary>
    public static class JavaList
    {
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var list = Read(handle, transfer, typeof(object));
            return list == null ? null : new ArrayList(list);
        }

        public static IntPtr ToLocalJniHandle(IList items)
        {
            return items == null ? IntPtr.Zero : JavaVm.NewRef(JavaVm.Create("java/util/ArrayList", items.Cast<object>().Select(JavaVm.ToJava).ToList()));
        }

        internal static object[] Read(IntPtr handle, JniHandleOwnership transfer, Type elementType)
        {
            var target = JavaVm.Deref(handle);
            if (target == null)
                return null;
            var elements = ((List<object>) target.Value).Select(e => JavaVm.ToManaged(e, elementType)).ToArray();
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JavaVm.DeleteRef(handle);
            return elements;
        }
    }
}
