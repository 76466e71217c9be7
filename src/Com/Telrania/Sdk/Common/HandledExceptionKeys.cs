/*
 * Exposes the constants of a Java enum to C# as static properties on a sealed managed peer class.
 * Each property reads one static field of the Java class through the shared _members accessor and
 * wraps the returned object in a managed peer. ValueOf and Values call the Java enum's static
 * valueOf and values methods through the same accessor. Every lookup is matched by name and JNI
 * type descriptor, so the Register names and id strings must agree exactly with the Java class. No
 * enum value is cached on the managed side.
 */
using Android.Runtime;
using Java.Interop;
using System;


namespace Com.Telrania.Sdk.Common
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']"
	[Register ("com/telrania/sdk/common/HandledExceptionKeys", DoNotGenerateAcw=true)]
	public sealed class HandledExceptionKeys : Java.Lang.Enum
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/field[@name='FAILED_CHANGING_PLACEMENT_STATE']"
		[Register ("FAILED_CHANGING_PLACEMENT_STATE")]
		public static Com.Telrania.Sdk.Common.HandledExceptionKeys FailedChangingPlacementState {
			get {
				// The id joins the Java field name and its JNI type descriptor with a dot.
				// TransferLocalRef hands the local reference from GetObjectValue to the wrapper,
				// which then releases it, so no DeleteLocalRef follows. The static field is read
				// again over JNI on every get.
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Common.HandledExceptionKeys> (_members.StaticFields.GetObjectValue ("FAILED_CHANGING_PLACEMENT_STATE.Lcom/telrania/sdk/common/HandledExceptionKeys;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/field[@name='FAILED_DESTROYING_ADD']"
		[Register ("FAILED_DESTROYING_ADD")]
		public static Com.Telrania.Sdk.Common.HandledExceptionKeys FailedDestroyingAdd {
			get {
				// Same read as FailedChangingPlacementState. Only the field name before the dot
				// changes, and it must match the Java constant exactly or the field lookup fails
				// at run time.
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Common.HandledExceptionKeys> (_members.StaticFields.GetObjectValue ("FAILED_DESTROYING_ADD.Lcom/telrania/sdk/common/HandledExceptionKeys;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/field[@name='FAILED_LOADING_ADD']"
		[Register ("FAILED_LOADING_ADD")]
		public static Com.Telrania.Sdk.Common.HandledExceptionKeys FailedLoadingAdd {
			get {
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Common.HandledExceptionKeys> (_members.StaticFields.GetObjectValue ("FAILED_LOADING_ADD.Lcom/telrania/sdk/common/HandledExceptionKeys;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/field[@name='FAILED_PARSING_MI']"
		[Register ("FAILED_PARSING_MI")]
		public static Com.Telrania.Sdk.Common.HandledExceptionKeys FailedParsingMi {
			get {
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Common.HandledExceptionKeys> (_members.StaticFields.GetObjectValue ("FAILED_PARSING_MI.Lcom/telrania/sdk/common/HandledExceptionKeys;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/field[@name='FAILED_SHOWING_ADD']"
		[Register ("FAILED_SHOWING_ADD")]
		public static Com.Telrania.Sdk.Common.HandledExceptionKeys FailedShowingAdd {
			get {
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Common.HandledExceptionKeys> (_members.StaticFields.GetObjectValue ("FAILED_SHOWING_ADD.Lcom/telrania/sdk/common/HandledExceptionKeys;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/field[@name='ILLEGAL_STATE']"
		[Register ("ILLEGAL_STATE")]
		public static Com.Telrania.Sdk.Common.HandledExceptionKeys IllegalState {
			get {
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Common.HandledExceptionKeys> (_members.StaticFields.GetObjectValue ("ILLEGAL_STATE.Lcom/telrania/sdk/common/HandledExceptionKeys;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/field[@name='IVAS_ILLEGAL_STATE']"
		[Register ("IVAS_ILLEGAL_STATE")]
		public static Com.Telrania.Sdk.Common.HandledExceptionKeys IvasIllegalState {
			get {
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Common.HandledExceptionKeys> (_members.StaticFields.GetObjectValue ("IVAS_ILLEGAL_STATE.Lcom/telrania/sdk/common/HandledExceptionKeys;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/field[@name='REPORTED_EXCEPTION']"
		[Register ("REPORTED_EXCEPTION")]
		public static Com.Telrania.Sdk.Common.HandledExceptionKeys ReportedException {
			get {
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Common.HandledExceptionKeys> (_members.StaticFields.GetObjectValue ("REPORTED_EXCEPTION.Lcom/telrania/sdk/common/HandledExceptionKeys;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/field[@name='UNEXPECTED_EXCEPTION']"
		[Register ("UNEXPECTED_EXCEPTION")]
		public static Com.Telrania.Sdk.Common.HandledExceptionKeys UnexpectedException {
			get {
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Common.HandledExceptionKeys> (_members.StaticFields.GetObjectValue ("UNEXPECTED_EXCEPTION.Lcom/telrania/sdk/common/HandledExceptionKeys;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw handle of the Java class, resolved through _members. It is internal, so only code in
		/// this assembly can reach it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object and Enum members this class's id cache, so inherited
		/// calls resolve against this Java class.
		/// </summary>
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// peer binds. The runtime compares them with an instance's actual type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only wraps an existing Java enum instance, and transfer says whether the wrapper takes
		/// ownership of javaReference. The class is sealed and has no public constructor, so C#
		/// code cannot create new enum values.
		/// </summary>
		internal HandledExceptionKeys (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Built once per type. Every field, method and class lookup in this class goes through it,
		/// keyed by the Java class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/common/HandledExceptionKeys", typeof (HandledExceptionKeys));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telrania/sdk/common/HandledExceptionKeys;", "")]
		public static unsafe Com.Telrania.Sdk.Common.HandledExceptionKeys ValueOf (string p0)
		{
			// Copies the managed name into a new Java string local reference. The finally block
			// deletes it even when the Java call throws, for example when valueOf rejects an
			// unknown name under the Java enum contract.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// A single stack slot holds the one argument, so there is nothing to free on the
				// heap.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telrania/sdk/common/HandledExceptionKeys;", __args);
				// Ownership of the returned local reference passes to the wrapper.
				return global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Common.HandledExceptionKeys> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telrania.sdk.common']/class[@name='HandledExceptionKeys']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telrania/sdk/common/HandledExceptionKeys;", "")]
		public static unsafe Com.Telrania.Sdk.Common.HandledExceptionKeys[] Values ()
		{
			// The Java values() returns a new array on each call. JNIEnv.GetArray converts it into
			// a managed array and releases the Java array reference, so changing the result never
			// affects the enum.
			const string __id = "values.()[Lcom/telrania/sdk/common/HandledExceptionKeys;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return (Com.Telrania.Sdk.Common.HandledExceptionKeys[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Com.Telrania.Sdk.Common.HandledExceptionKeys));
		}

	}
}
