// Stands in for Java.Lang.Throwable: a Java exception, thrown into managed code and bound to its Java object.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public class Throwable : System.Exception, IJavaObject
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));

        public Throwable()
        {
            Handle = JavaVm.CreatePeer(this);
        }

        public Throwable(string message) : base(message)
        {
            Handle = JavaVm.CreatePeer(this);
        }

        protected Throwable(IntPtr javaReference, JniHandleOwnership transfer)
        {
            if (javaReference != IntPtr.Zero)
                Handle = JavaVm.Bind(this, javaReference, transfer);
        }

        public IntPtr Handle { get; private set; }

        /// <summary>Binds this peer to a Java object; without a transfer the peer takes its own reference.</summary>
        public void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = JavaVm.Bind(this, value, transfer);
        }

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        public void Dispose()
        {
            if (Handle == IntPtr.Zero)
                return;
            JavaVm.Release(this, Handle);
            Handle = IntPtr.Zero;
        }
    }
}
