/*
 * Wraps a Java timeout helper that is built from a long value, giving managed code its a(),
 * a(Runnable) and b() methods and letting a managed subclass override them. Managed calls go
 * through A and B, which invoke the Java methods virtually; Java calls into an override come back
 * through n_A, n_A_Ljava_lang_Runnable_ and n_B, each reached by a delegate created once and
 * cached in a static field. The nested CancelResult enum holds the constants the no-argument A
 * returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telrania.Sdk.Providers.Common {

	[Register ("com/telrania/sdk/providers/common/TimeoutHelper", DoNotGenerateAcw=true)]
	public class TimeoutHelper : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/providers/common/TimeoutHelper", typeof (global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference, such as one Java passes into managed code; protected
		/// so subclasses can chain to it.
		/// </summary>
		protected TimeoutHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(J)V", "")]
		public unsafe TimeoutHelper (long p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns at once when Java already created the object for this managed peer, so no
			// second Java instance is built.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// p0 travels as a Java long; the same one-element argument block goes to
			// StartCreateInstance and FinishCreateInstance, so the (J)V constructor receives it,
			// and GetType() lets a managed subclass get its own Java class.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			global::Java.Interop.JniObjectReference r = _members.InstanceMethods.StartCreateInstance ("(J)V", ((object) this).GetType (), __args);
			((global::Java.Lang.Object) this).SetHandle (r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(J)V", this, __args);
		}

#pragma warning disable 0169
		static Delegate cb_a;
#pragma warning restore 0169

		/// <summary>
		/// Named by the Register attribute on A(), so the runtime asks for it when a managed
		/// subclass overrides A(); the delegate is built on the first request and reused.
		/// </summary>
		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			return cb_a;
		}

		static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives the Java caller a new local reference it owns; a null
			// CancelResult comes back as a zero handle, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.A ());
		}

		[global::Android.Runtime.Register ("a", "()Lcom/telrania/sdk/providers/common/TimeoutHelper$CancelResult;", "GetAHandler")]
		public virtual unsafe global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult? A ()
		{
			const string __id = "a.()Lcom/telrania/sdk/providers/common/TimeoutHelper$CancelResult;";
			// Invokes Java a() virtually with no arguments; TransferLocalRef lets the wrapper take
			// over the returned reference, so nothing is freed here.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Cached callback for a(Runnable), filled on the first request.
		/// </summary>
		static Delegate cb_a_Ljava_lang_Runnable_;
#pragma warning restore 0169

		static Delegate GetA_Ljava_lang_Runnable_Handler ()
		{
			if (cb_a_Ljava_lang_Runnable_ == null)
				cb_a_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Ljava_lang_Runnable_);
			return cb_a_Ljava_lang_Runnable_;
		}

		static void n_A_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The caller's reference is wrapped without taking it over; a null Runnable reaches
			// the override as null.
			global::Java.Lang.IRunnable? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.A (p0);
		}

		[global::Android.Runtime.Register ("a", "(Ljava/lang/Runnable;)V", "GetA_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void A (global::Java.Lang.IRunnable? p0)
		{
			const string __id = "a.(Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The cast requires p0 to derive from Java.Lang.Object, e.g. a managed class
			// inheriting it and implementing IRunnable; any other IRunnable throws
			// InvalidCastException before the call, while null goes across as a zero handle.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Cached callback for b(), built on the first request in GetBHandler.
		/// </summary>
		static Delegate cb_b;
#pragma warning restore 0169

		static Delegate GetBHandler ()
		{
			if (cb_b == null)
				cb_b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_B);
			return cb_b;
		}

		static bool n_B (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The override's bool is returned straight to Java as its boolean result; no
			// references are created, so none need freeing.
			return __this.B ();
		}

		[global::Android.Runtime.Register ("b", "()Z", "GetBHandler")]
		public virtual unsafe bool B ()
		{
			const string __id = "b.()Z";
			// Calls the Java b() virtually and passes its boolean through unchanged.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Nested Java enum, named with $ in its JNI form, with its own _members table; A() returns
		/// its constants.
		/// </summary>
		[global::Android.Runtime.Register ("com/telrania/sdk/providers/common/TimeoutHelper$CancelResult", DoNotGenerateAcw=true)]
		public sealed class CancelResult : global::Java.Lang.Enum {

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/providers/common/TimeoutHelper$CancelResult", typeof (global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal CancelResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Converts an exact constant name, e.g. "CANCELLED" gives the same constant as
			/// Cancelled; the string's local reference is deleted in the finally block even when
			/// valueOf throws on an unknown name.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telrania/sdk/providers/common/TimeoutHelper$CancelResult;", "")]
			public static unsafe global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult? ValueOf (string? p0)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telrania/sdk/providers/common/TimeoutHelper$CancelResult;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Each call copies the Java values() array into a new managed array and releases the
			/// Java reference.
			/// </summary>
			[global::Android.Runtime.Register ("values", "()[Lcom/telrania/sdk/providers/common/TimeoutHelper$CancelResult;", "")]
			public static unsafe global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult[] Values ()
			{
				var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/telrania/sdk/providers/common/TimeoutHelper$CancelResult;", null);
				return (global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult));
			}

			/// <summary>
			/// Both constant properties re-read their Java static field on every access and wrap
			/// the result.
			/// </summary>
			[global::Android.Runtime.Register ("ALREADY_TIMED_OUT")]
			public static global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult AlreadyTimedOut {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult> (_members.StaticFields.GetObjectValue ("ALREADY_TIMED_OUT.Lcom/telrania/sdk/providers/common/TimeoutHelper$CancelResult;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("CANCELLED")]
			public static global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult Cancelled {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.TimeoutHelper.CancelResult> (_members.StaticFields.GetObjectValue ("CANCELLED.Lcom/telrania/sdk/providers/common/TimeoutHelper$CancelResult;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
		}
	}
}
