/*
 * Exposes to managed code a Java enum whose constants are named for initializing ad networks on
 * construction or on first load. Each property re-reads its Java static field through JNI on every
 * access, and ValueOf and Values call the enum's static methods; all of them resolve through the
 * shared _members table by "name.signature" keys.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telrania.Sdk.Mediation {

	/// <java-name>
	/// com/telrania/sdk/mediation/AdNetworkInitializationMode
	/// </java-name>
	[global::Android.Runtime.Register ("com/telrania/sdk/mediation/AdNetworkInitializationMode", DoNotGenerateAcw=true)]
	public sealed class AdNetworkInitializationMode : global::Java.Lang.Enum {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/mediation/AdNetworkInitializationMode", typeof (global::Com.Telrania.Sdk.Mediation.AdNetworkInitializationMode));

		internal static new IntPtr class_ref {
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
		/// Internal wrapping constructor: managed code gets constants only from the properties,
		/// ValueOf or Values, never by construction.
		/// </summary>
		internal AdNetworkInitializationMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Converts an exact Java constant name into its wrapper, e.g.
		/// "INIT_AD_NETWORKS_ON_FIRST_LOAD" gives the same constant as InitAdNetworksOnFirstLoad; a
		/// name that matches no constant makes the Java valueOf throw.
		/// </summary>
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telrania/sdk/mediation/AdNetworkInitializationMode;", "")]
		public static unsafe global::Com.Telrania.Sdk.Mediation.AdNetworkInitializationMode? ValueOf (string? p0)
		{
			// Deleted in the finally block so the Java string's local reference is freed whether
			// or not valueOf throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telrania/sdk/mediation/AdNetworkInitializationMode;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdNetworkInitializationMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Copies the Java values() array into a new managed array on each call, releasing the Java
		/// array reference afterwards.
		/// </summary>
		[global::Android.Runtime.Register ("values", "()[Lcom/telrania/sdk/mediation/AdNetworkInitializationMode;", "")]
		public static unsafe global::Com.Telrania.Sdk.Mediation.AdNetworkInitializationMode[]? Values ()
		{
			var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/telrania/sdk/mediation/AdNetworkInitializationMode;", null);
			return (global::Com.Telrania.Sdk.Mediation.AdNetworkInitializationMode[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telrania.Sdk.Mediation.AdNetworkInitializationMode));
		}

		/// <summary>
		/// The null-forgiving operator relies on the Java static field holding a constant; each
		/// read makes a fresh JNI field access.
		/// </summary>
		[global::Android.Runtime.Register ("INIT_AD_NETWORKS_ON_CONSTRUCTION")]
		public static global::Com.Telrania.Sdk.Mediation.AdNetworkInitializationMode InitAdNetworksOnConstruction {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdNetworkInitializationMode> (_members.StaticFields.GetObjectValue ("INIT_AD_NETWORKS_ON_CONSTRUCTION.Lcom/telrania/sdk/mediation/AdNetworkInitializationMode;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("INIT_AD_NETWORKS_ON_FIRST_LOAD")]
		public static global::Com.Telrania.Sdk.Mediation.AdNetworkInitializationMode InitAdNetworksOnFirstLoad {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdNetworkInitializationMode> (_members.StaticFields.GetObjectValue ("INIT_AD_NETWORKS_ON_FIRST_LOAD.Lcom/telrania/sdk/mediation/AdNetworkInitializationMode;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}
	}
}
