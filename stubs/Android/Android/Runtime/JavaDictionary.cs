// Stands in for Android.Runtime.JavaDictionary: between a java.util.Map and a managed dictionary. A map read from
// Java is a managed copy of its entries.
using System;
using System.Collections;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
    public static class JavaDictionary
    {
        public static IDictionary FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var target = JavaVm.Deref(handle);
            if (target == null)
                return null;
            // A Hashtable, so writes to it never reach the Java map, whereas Xamarin.Android
            // returns a JavaDictionary that wraps the map itself.
            var result = new Hashtable();
            foreach (var entry in (List<KeyValuePair<object, object>>) target.Value)
                result[JavaVm.ToManaged(entry.Key, typeof(object))] = JavaVm.ToManaged(entry.Value, typeof(object));
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JavaVm.DeleteRef(handle);
            return result;
        }

        public static IntPtr ToLocalJniHandle(IDictionary items)
        {
            if (items == null)
                return IntPtr.Zero;
            var entries = new List<KeyValuePair<object, object>>();
            foreach (DictionaryEntry entry in items)
                entries.Add(new KeyValuePair<object, object>(JavaVm.ToJava(entry.Key), JavaVm.ToJava(entry.Value)));
            return JavaVm.NewRef(JavaVm.Create("java/util/HashMap", entries));
        }
    }
}
