using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Galsazo.IxroLix.Models {
	/// <summary>
	/// Binds this managed type to the named Java class; DoNotGenerateAcw means no Java wrapper is
	/// generated, so that Java class must already exist.
	/// </summary>
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/BoolWrapper", DoNotGenerateAcw=true)]
	public class BoolWrapper : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping an existing Java reference; transfer decides whether this wrapper
		/// takes ownership of the handle.
		/// </summary>
		protected BoolWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		/// <summary>
		/// Caches the JNI class and member lookups that class_ref, ThresholdClass, ThresholdType
		/// and the field accessors all use.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galsazo/one/reward/models/BoolWrapper", typeof (BoolWrapper));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BoolWrapper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means the Java object exists, so no second instance is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// Takes ownership of the new object's local reference before FinishCreateInstance
			// completes construction.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		[global::Android.Runtime.Register ("value")]
		public bool Value {
			get {
				// The field name is "value" and Z is the JNI signature for boolean, so get and set
				// access the Java field directly.
				const string __id = "value.Z";
			
				try {
					var __rm = _members.InstanceFields.GetBooleanValue (__id, this);
					return __rm;
				} finally {
				}
			}
			set {
				const string __id = "value.Z";
			
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

	}
}
