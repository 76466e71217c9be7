/*
 * Exposes a Java enum of ad error kinds to managed code: each static property reads the matching
 * static field of the Java class through JNI and wraps it, while ValueOf and Values call the
 * class's static valueOf and values methods. Every lookup goes through the one shared _members
 * table, keyed by "name.signature" strings that must match the Java class exactly or the call
 * fails at run time. Instances are only obtained by wrapping Java objects that already exist, so
 * managed code cannot add constants.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telrania.Sdk.Mediation {

	/// <java-name>
	/// com/telrania/sdk/mediation/AdError
	/// </java-name>
	[global::Android.Runtime.Register ("com/telrania/sdk/mediation/AdError", DoNotGenerateAcw=true)]
	public sealed class AdError : global::Java.Lang.Enum, global::Com.Telrania.Sdk.Common.Proguard.IKeep {
		/// <summary>
		/// Holds the Java class handle for this enum and resolves and caches method and field IDs;
		/// every member below finds its Java target through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/mediation/AdError", typeof (global::Com.Telrania.Sdk.Mediation.AdError));

		/// <summary>
		/// Hides the inherited class_ref so code in this assembly gets this enum's own Java class
		/// handle rather than that of Java.Lang.Enum.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report to the Java.Lang.Object base which Java class
		/// and managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference, with transfer saying whether the wrapper takes over
		/// freeing it; being internal, it keeps new constants from being made in managed code.
		/// </summary>
		internal AdError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Looks up a constant by its exact Java name, e.g. "NO_FILL" yields the same Java constant
		/// as NoFill; as with any Java enum valueOf, an unknown or null name makes the Java side
		/// throw, and that exception reaches the caller instead of a null result.
		/// </summary>
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telrania/sdk/mediation/AdError;", "")]
		public static unsafe global::Com.Telrania.Sdk.Mediation.AdError? ValueOf (string? p0)
		{
			// The Java string is a local reference; the finally block deletes it so it is freed
			// even when valueOf throws, which keeps repeated calls from filling the JNI local
			// reference table.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telrania/sdk/mediation/AdError;", __args);
				// TransferLocalRef hands the returned local reference to the wrapper, so this
				// method frees nothing itself.
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Each call copies the Java values() array, in the Java declaration order, into a new
		/// managed array; TransferLocalRef releases the Java array reference after the copy.
		/// </summary>
		[global::Android.Runtime.Register ("values", "()[Lcom/telrania/sdk/mediation/AdError;", "")]
		public static unsafe global::Com.Telrania.Sdk.Mediation.AdError[]? Values ()
		{
			var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/telrania/sdk/mediation/AdError;", null);
			return (global::Com.Telrania.Sdk.Mediation.AdError[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telrania.Sdk.Mediation.AdError));
		}

		/// <summary>
		/// Each constant property does a fresh JNI static field read on every access and wraps the
		/// result; the null-forgiving operator rests on Java enum constants never being null once
		/// the class is initialized.
		/// </summary>
		[global::Android.Runtime.Register ("DISABLED")]
		public static global::Com.Telrania.Sdk.Mediation.AdError Disabled {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("DISABLED.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("INTERNAL_ERROR")]
		public static global::Com.Telrania.Sdk.Mediation.AdError InternalError {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("INTERNAL_ERROR.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("INVALID_REQUEST")]
		public static global::Com.Telrania.Sdk.Mediation.AdError InvalidRequest {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("INVALID_REQUEST.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("LOAD_TOO_FREQUENTLY")]
		public static global::Com.Telrania.Sdk.Mediation.AdError LoadTooFrequently {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("LOAD_TOO_FREQUENTLY.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("NETWORK_ERROR")]
		public static global::Com.Telrania.Sdk.Mediation.AdError NetworkError {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("NETWORK_ERROR.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("NOT_CONFIGURED")]
		public static global::Com.Telrania.Sdk.Mediation.AdError NotConfigured {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("NOT_CONFIGURED.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("NO_FILL")]
		public static global::Com.Telrania.Sdk.Mediation.AdError NoFill {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("NO_FILL.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("SERVER_ERROR")]
		public static global::Com.Telrania.Sdk.Mediation.AdError ServerError {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("SERVER_ERROR.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("SHOW_FAILED")]
		public static global::Com.Telrania.Sdk.Mediation.AdError ShowFailed {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("SHOW_FAILED.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("TIMEOUT")]
		public static global::Com.Telrania.Sdk.Mediation.AdError Timeout {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("TIMEOUT.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("UNKNOWN")]
		public static global::Com.Telrania.Sdk.Mediation.AdError Unknown {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError> (_members.StaticFields.GetObjectValue ("UNKNOWN.Lcom/telrania/sdk/mediation/AdError;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}
	}
}
