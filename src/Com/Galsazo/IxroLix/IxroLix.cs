/*
 * Lets .NET code drive a Java object of the SDK's reward widget and be called back by it. Each
 * member sends its arguments through _members to the Java method whose JNI signature its Register
 * attribute names. Strings cross as Java local references, which the member deletes once the call
 * returns or throws, and returned objects come back as managed wrappers. A subclass that overrides
 * DispatchEvent receives the SDK's event calls, because the constructor creates the Java object
 * for the subclass's own type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galsazo.IxroLix {

	/// <summary>
	/// Binding of the IxroLix SDK's widget, com.galsazo.one.reward.IxroLix: it fetches the player's total rewards
	/// data and tells of it through DispatchEvent, which a subclass overrides to hear the events.
	/// </summary>
	[global::Android.Runtime.Register ("com/galsazo/one/reward/IxroLix", DoNotGenerateAcw=true)]
	public class IxroLix : global::Java.Lang.Object {

		/// <summary>
		/// Caches the Java class and the method lookups that the members find by their signature
		/// strings; the Threshold properties below report that class and this managed type to the
		/// runtime.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galsazo/one/reward/IxroLix", typeof (IxroLix));

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this instance takes over the given reference.
		/// </summary>
		protected IxroLix (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe IxroLix () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set only when the Java object exists and this instance is being
			// attached to it; then no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// GetType() so that a managed subclass gets a Java peer of its own, through which the SDK's
			// dispatchEvent calls reach the subclass's override.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// The new object's local reference becomes this instance's own before
			// FinishCreateInstance completes construction.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		[Register ("dispatchEvent", "(Lcom/galsazo/events/Event;)V", "GetDispatchEvent_Lcom_galsazo_events_Event_Handler")]
		public virtual unsafe void DispatchEvent (global::Com.Galsazo.Events.Event p0)
		{
			const string __id = "dispatchEvent.(Lcom/galsazo/events/Event;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null event crosses as a Java null reference.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// When this is a managed subclass, the Java method is invoked non-virtually, so an
			// override that calls base reaches the SDK's code rather than itself.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		[Register ("init", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public virtual unsafe void Init (string trUrl, string appKey, string userId, string sessionId, string currency, string platformId, string language)
		{
			const string __id = "init.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			// The order must match the seven String parameters of the signature: values[i] becomes
			// argument i.
			string[] values = { trUrl, appKey, userId, sessionId, currency, platformId, language };
			IntPtr* natives = stackalloc IntPtr [7];
			JniArgumentValue* __args = stackalloc JniArgumentValue [7];
			try {
				for (int i = 0; i < 7; i++) {
					natives [i] = JNIEnv.NewString (values [i]);
					__args [i] = new JniArgumentValue (natives [i]);
				}
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Runs even when the call throws, so all seven local references are freed and
				// repeated calls do not fill the local reference table.
				for (int i = 0; i < 7; i++)
					JNIEnv.DeleteLocalRef (natives [i]);
			}
		}

		[Register ("openPopup", "(Landroid/app/Activity;Ljava/lang/String;)V", "")]
		public virtual unsafe void OpenPopup (global::Android.App.Activity activity, string deepLink)
		{
			const string __id = "openPopup.(Landroid/app/Activity;Ljava/lang/String;)V";
			IntPtr native_deepLink = JNIEnv.NewString (deepLink);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : activity.Handle);
				__args [1] = new JniArgumentValue (native_deepLink);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The deep link's local reference is freed whether or not openPopup throws.
				JNIEnv.DeleteLocalRef (native_deepLink);
			}
		}

		[Register ("retrieveIxroLixData", "()V", "")]
		public virtual unsafe void RetrieveIxroLixData ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("retrieveIxroLixData.()V", this, null);
		}

		/// <summary>
		/// The data of the last successful fetch; null until one succeeds.
		/// </summary>
		public virtual unsafe global::Com.Galsazo.IxroLix.Models.IIxroLixResponseModel IxroLixResponseData {
			[Register ("getIxroLixResponseData", "()Lcom/galsazo/one/reward/models/IIxroLixResponseModel;", "")]
			get {
				const string __id = "getIxroLixResponseData.()Lcom/galsazo/one/reward/models/IIxroLixResponseModel;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned reference to GetObject, which frees it after
				// finding or making the managed wrapper; a Java null gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe global::Com.Galsazo.IxroLix.Models.IExchangeRateModel ExchangeRate {
			[Register ("getExchangeRate", "()Lcom/galsazo/one/reward/models/IExchangeRateModel;", "")]
			get {
				const string __id = "getExchangeRate.()Lcom/galsazo/one/reward/models/IExchangeRateModel;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IExchangeRateModel> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
