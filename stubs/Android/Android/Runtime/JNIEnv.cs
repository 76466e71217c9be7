// Stands in for Android.Runtime.JNIEnv: the JNI calls of the bindings, on the in-process Java heap (JavaVm).
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        public static IntPtr NewString(string text)
        {
            return text == null ? IntPtr.Zero : JavaVm.NewRef(JavaVm.Create("java/lang/String", text));
        }

        public static string GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            var target = JavaVm.Deref(handle);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JavaVm.DeleteRef(handle);
            return target?.Value as string;
        }

        /// <summary>
        /// Local and global references are one kind of handle here, and a local one lasts until it
        /// is deleted; in JNI, local references end when the native frame returns.
        /// </summary>
        public static void DeleteLocalRef(IntPtr handle) => JavaVm.DeleteRef(handle);

        public static void DeleteGlobalRef(IntPtr handle) => JavaVm.DeleteRef(handle);

        public static IntPtr NewGlobalRef(IntPtr handle) => JavaVm.NewRef(JavaVm.Deref(handle));

        public static IntPtr GetObjectClass(IntPtr handle) => JavaVm.NewRef(JavaVm.Deref(JavaVm.ClassRef(JavaVm.Deref(handle).ClassName)));

        /// <summary>
        /// A null object gives false here; JNI gives true, since null can be cast to any class.
        /// </summary>
        public static bool IsInstanceOf(IntPtr handle, IntPtr classHandle)
        {
            var target = JavaVm.Deref(handle);
            return target != null && target.Chain.Contains((string) JavaVm.Deref(classHandle).Value);
        }

        public static string GetClassNameFromInstance(IntPtr handle) => JavaVm.Deref(handle)?.ClassName.Replace('/', '.');

        /// <summary>
        /// The class handle is ignored and nothing is looked up, and every call makes a new id; a
        /// missing method only fails when called, not at lookup as in JNI.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr classHandle, string name, string signature) => JavaVm.MethodId(name, signature);

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : JavaVm.NewRef(JavaVm.Deref(value.Handle));

        private static unsafe object Call(IntPtr handle, IntPtr methodId, JniArgumentValue* args)
        {
            var method = JavaVm.Method(methodId);
            var values = args == null ? new object[0] : JavaVm.ReadArgs(method.Item2, args);
            return JavaVm.Invoke(JavaVm.Deref(handle), method.Item1, method.Item2, values, true);
        }

        public static unsafe void CallVoidMethod(IntPtr handle, IntPtr methodId) => Call(handle, methodId, null);

        public static unsafe void CallVoidMethod(IntPtr handle, IntPtr methodId, JValue* args) => Call(handle, methodId, (JniArgumentValue*) args);

        public static unsafe void CallVoidMethod(IntPtr handle, IntPtr methodId, JniArgumentValue* args) => Call(handle, methodId, args);

        public static unsafe IntPtr CallObjectMethod(IntPtr handle, IntPtr methodId) => JavaVm.NewRef((JavaVmObject) Call(handle, methodId, null));

        public static unsafe IntPtr CallObjectMethod(IntPtr handle, IntPtr methodId, JValue* args) =>
            JavaVm.NewRef((JavaVmObject) Call(handle, methodId, (JniArgumentValue*) args));

        public static unsafe bool CallBooleanMethod(IntPtr handle, IntPtr methodId) => (bool) Call(handle, methodId, null);

        public static unsafe bool CallBooleanMethod(IntPtr handle, IntPtr methodId, JValue* args) => (bool) Call(handle, methodId, (JniArgumentValue*) args);

        public static unsafe int CallIntMethod(IntPtr handle, IntPtr methodId) => (int) Call(handle, methodId, null);

        public static unsafe int CallIntMethod(IntPtr handle, IntPtr methodId, JValue* args) => (int) Call(handle, methodId, (JniArgumentValue*) args);

        public static unsafe long CallLongMethod(IntPtr handle, IntPtr methodId) => (long) Call(handle, methodId, null);

        public static unsafe float CallFloatMethod(IntPtr handle, IntPtr methodId) => (float) Call(handle, methodId, null);

        public static unsafe float CallFloatMethod(IntPtr handle, IntPtr methodId, JValue* args) => (float) Call(handle, methodId, (JniArgumentValue*) args);

        /// <summary>A Java array holding the Java forms of the elements.</summary>
        public static IntPtr NewArray(Array array)
        {
            if (array == null)
                return IntPtr.Zero;
            var elements = array.Cast<object>().Select(JavaVm.ToJava).ToArray();
            return JavaVm.NewRef(JavaVm.Create("[Ljava/lang/Object;", elements));
        }

        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType)
        {
            var target = JavaVm.Deref(handle);
            if (target == null)
                return null;
            var elements = (object[]) target.Value;
            var result = Array.CreateInstance(elementType, elements.Length);
            for (var i = 0; i < elements.Length; i++)
                result.SetValue(JavaVm.ToManaged(elements[i], elementType), i);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JavaVm.DeleteRef(handle);
            return result;
        }

        public static void CopyArray(IntPtr source, Array destination)
        {
            var elements = (object[]) JavaVm.Deref(source).Value;
            for (var i = 0; i < elements.Length; i++)
                destination.SetValue(JavaVm.ToManaged(elements[i], destination.GetType().GetElementType()), i);
        }

        public static void CopyArray(Array source, IntPtr destination)
        {
            var elements = (object[]) JavaVm.Deref(destination).Value;
            for (var i = 0; i < elements.Length; i++)
            {
                elements[i] = JavaVm.ToJava(source.GetValue(i));
            }
        }
    }
}
