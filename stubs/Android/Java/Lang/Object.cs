// Stands in for Java.Lang.Object of Xamarin.Android: a managed peer bound to an object of the Java heap (JavaVm).
using System;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        /// <summary>A managed subclass: its Java peer is created with it.</summary>
        public Object()
        {
            Handle = JavaVm.CreatePeer(this);
        }

        /// <summary>Wraps an existing Java object; a zero handle leaves the peer unbound, for the bindings' constructors.</summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        internal JavaVmObject JavaObject => JavaVm.Deref(Handle);

        /// <summary>Binds this peer to a Java object; without a transfer the peer takes its own reference.</summary>
        public void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = JavaVm.Bind(this, value, transfer);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            var target = JavaVm.Deref(handle);
            if (target == null)
                return null;
            var result = (T) Wrap(target, typeof(T));
            if (transfer != JniHandleOwnership.DoNotTransfer && result.Handle != handle)
                JavaVm.DeleteRef(handle);
            return result;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        /// <summary>
        /// The managed object for a Java object: its peer when that fits the type, else a new wrapper of the type
        /// (an interface or abstract class is wrapped by its Invoker).
        /// </summary>
        internal static object Wrap(JavaVmObject target, Type type)
        {
            if (target.Peer != null && type.IsInstanceOfType(target.Peer))
                return target.Peer;
            var concrete = type;
            if (type.IsInterface || type.IsAbstract)
                concrete = type.Assembly.GetType(type.FullName + "Invoker")
                           ?? throw new InvalidCastException($"No wrapper for {target.ClassName} as {type}");
            if (type == typeof(Object) && target.Value is string)
                concrete = typeof(String);
            return Activator.CreateInstance(concrete, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                new object[] { JavaVm.NewRef(target), JniHandleOwnership.TransferLocalRef }, null);
        }

        public override string ToString()
        {
            var target = JavaObject;
            if (target?.Value is bool flag)
                return flag ? "true" : "false";
            if (target?.Value != null)
                return target.Value.ToString();
            return target == null ? base.ToString() : $"{target.ClassName.Replace('/', '.')}@{GetHashCode():x}";
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (Handle == IntPtr.Zero)
                return;
            JavaVm.Release(this, Handle);
            Handle = IntPtr.Zero;
        }
    }
}
