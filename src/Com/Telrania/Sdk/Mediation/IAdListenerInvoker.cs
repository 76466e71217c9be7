/*
 * Lets managed code call the methods of a Java object that implements the AdListener interface,
 * and lets Java call back into managed implementations of it. The constructor checks the handle's
 * type and keeps a global reference to the object's runtime class. Each instance wrapper uses that
 * class to look up its JNI method ID once, caches it, and invokes the Java method on Handle. In
 * the other direction, each static Get...Handler builds one delegate around an n_ bridge, which
 * finds the managed peer for the native this pointer, converts arguments and forwards the call.
 * Dispose clears the class reference, so the wrappers have nothing to resolve method IDs against
 * afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Com.Telrania.Sdk.Mediation {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telrania.sdk.mediation']/interface[@name='AdListener']"
	[global::Android.Runtime.Register ("com/telrania/sdk/mediation/AdListener", DoNotGenerateAcw=true)]
	internal class IAdListenerInvoker : global::Java.Lang.Object, global::Com.Telrania.Sdk.Mediation.IAdListener {

		/// <summary>
		/// Peer metadata shared by every instance and keyed by the Java interface name; it supplies
		/// the interface class for type checks and the managed peer type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/mediation/AdListener", typeof (IAdListenerInvoker));

		/// <summary>
		/// This is the class of the interface itself, not of the wrapped object, which is what the
		/// instance-of check in Validate needs.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the concrete class captured in the constructor to the base type, rather than the
		/// interface class held in _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference owned by this instance to the wrapped object's runtime class; it is
		/// zero before the constructor body runs and after Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns a managed peer for a raw handle; transfer states whether the caller's reference
		/// is handed over to the result or only borrowed.
		/// </summary>
		public static Com.Telrania.Sdk.Mediation.IAdListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.IAdListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle whose object does not implement the
		/// interface fails at once with an InvalidCastException naming its actual class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telrania.sdk.mediation.AdListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check and the reset below make Dispose repeatable: a second call finds
			// class_ref cleared and only reaches the base.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAdListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only in the current JNI frame.
			// It is promoted to a global reference so later calls can use it, and the local
			// reference is freed right away.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static and created lazily, so all instances share one delegate per Java method; holding
		/// it in a static field also keeps it reachable from the garbage collector while native
		/// code may still invoke it.
		/// </summary>
		static Delegate cb_onClicked;
		/// <summary>
		/// Per-instance cache of the resolved method ID; zero means it has not been looked up yet.
		/// </summary>
		IntPtr id_onClicked;
		static Delegate GetOnClickedHandler ()
		{
			if (cb_onClicked == null)
				cb_onClicked = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnClicked);
			return cb_onClicked;
		}

		/// <summary>
		/// Entry point Java uses for onClicked. native__this is only borrowed (DoNotTransfer), so
		/// the peer found for it does not take over the reference, and the call then dispatches to
		/// whichever managed object implements the interface.
		/// </summary>
		static void n_OnClicked (IntPtr jnienv, IntPtr native__this)
		{
			Com.Telrania.Sdk.Mediation.IAdListener __this = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.IAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnClicked ();
		}

		public void OnClicked ()
		{
			// "()V" is the JNI signature for no parameters and a void return. The lookup runs
			// against class_ref, the concrete class, and happens only on the first call.
			if (id_onClicked == IntPtr.Zero)
				id_onClicked = JNIEnv.GetMethodID (class_ref, "onClicked", "()V");

			JNIEnv.CallVoidMethod  (Handle, id_onClicked);
		}

		static Delegate cb_onClosed;
		IntPtr id_onClosed;
		static Delegate GetOnClosedHandler ()
		{
			if (cb_onClosed == null)
				cb_onClosed = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnClosed);
			return cb_onClosed;
		}

		/// <summary>
		/// Same bridge shape as n_OnClicked, forwarding to the managed OnClosed implementation.
		/// </summary>
		static void n_OnClosed (IntPtr jnienv, IntPtr native__this)
		{
			Com.Telrania.Sdk.Mediation.IAdListener __this = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.IAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnClosed ();
		}

		public void OnClosed ()
		{
			if (id_onClosed == IntPtr.Zero)
				id_onClosed = JNIEnv.GetMethodID (class_ref, "onClosed", "()V");

			JNIEnv.CallVoidMethod  (Handle, id_onClosed);
		}

		static Delegate cb_onFailedToLoad_Lcom_telrania_sdk_mediation_AdError_;
		IntPtr id_onFailedToLoad_Lcom_telrania_sdk_mediation_AdError_;
		static Delegate GetOnFailedToLoad_Lcom_telrania_sdk_mediation_AdError_Handler ()
		{
			if (cb_onFailedToLoad_Lcom_telrania_sdk_mediation_AdError_ == null)
				cb_onFailedToLoad_Lcom_telrania_sdk_mediation_AdError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnFailedToLoad_Lcom_telrania_sdk_mediation_AdError_);
			return cb_onFailedToLoad_Lcom_telrania_sdk_mediation_AdError_;
		}

		/// <summary>
		/// Bridges a call that carries one object argument: the AdError reference is wrapped
		/// without taking ownership, so the Java caller still owns it.
		/// </summary>
		static void n_OnFailedToLoad_Lcom_telrania_sdk_mediation_AdError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Telrania.Sdk.Mediation.IAdListener __this = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.IAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Telrania.Sdk.Mediation.AdError p0 = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdError> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnFailedToLoad (p0);
		}

		/// <summary>
		/// unsafe is required for stackalloc; the one-element JValue buffer lives on the stack only
		/// for the duration of this call.
		/// </summary>
		public unsafe void OnFailedToLoad (Com.Telrania.Sdk.Mediation.AdError p0)
		{
			if (id_onFailedToLoad_Lcom_telrania_sdk_mediation_AdError_ == IntPtr.Zero)
				id_onFailedToLoad_Lcom_telrania_sdk_mediation_AdError_ = JNIEnv.GetMethodID (class_ref, "onFailedToLoad", "(Lcom/telrania/sdk/mediation/AdError;)V");

			JValue* __args = stackalloc JValue [1];
			// JValue built from the wrapper passes the peer's existing Java handle, so no new
			// reference is created here and nothing needs deleting afterwards.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onFailedToLoad_Lcom_telrania_sdk_mediation_AdError_, __args);
		}

		static Delegate cb_onFailedToShow_Lcom_telrania_sdk_mediation_AdError_;
		IntPtr id_onFailedToShow_Lcom_telrania_sdk_mediation_AdError_;
		static Delegate GetOnFailedToShow_Lcom_telrania_sdk_mediation_AdError_Handler ()
		{
			if (cb_onFailedToShow_Lcom_telrania_sdk_mediation_AdError_ == null)
				cb_onFailedToShow_Lcom_telrania_sdk_mediation_AdError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnFailedToShow_Lcom_telrania_sdk_mediation_AdError_);
			return cb_onFailedToShow_Lcom_telrania_sdk_mediation_AdError_;
		}

		static void n_OnFailedToShow_Lcom_telrania_sdk_mediation_AdError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Telrania.Sdk.Mediation.IAdListener __this = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.IAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Mirrors the load-failure bridge, but forwards to OnFailedToShow.
			Com.Telrania.Sdk.Mediation.AdError p0 = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdError> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnFailedToShow (p0);
		}

		public unsafe void OnFailedToShow (Com.Telrania.Sdk.Mediation.AdError p0)
		{
			if (id_onFailedToShow_Lcom_telrania_sdk_mediation_AdError_ == IntPtr.Zero)
				id_onFailedToShow_Lcom_telrania_sdk_mediation_AdError_ = JNIEnv.GetMethodID (class_ref, "onFailedToShow", "(Lcom/telrania/sdk/mediation/AdError;)V");

			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onFailedToShow_Lcom_telrania_sdk_mediation_AdError_, __args);
		}

		static Delegate cb_onImpression;
		IntPtr id_onImpression;
		static Delegate GetOnImpressionHandler ()
		{
			if (cb_onImpression == null)
				cb_onImpression = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnImpression);
			return cb_onImpression;
		}

		/// <summary>
		/// No-argument bridge for onImpression, following the same borrow-then-dispatch steps as
		/// n_OnClicked.
		/// </summary>
		static void n_OnImpression (IntPtr jnienv, IntPtr native__this)
		{
			Com.Telrania.Sdk.Mediation.IAdListener __this = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.IAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnImpression ();
		}

		public void OnImpression ()
		{
			if (id_onImpression == IntPtr.Zero)
				id_onImpression = JNIEnv.GetMethodID (class_ref, "onImpression", "()V");

			JNIEnv.CallVoidMethod  (Handle, id_onImpression);
		}

		static Delegate cb_onLoaded_Ljava_lang_String_;
		IntPtr id_onLoaded_Ljava_lang_String_;
		static Delegate GetOnLoaded_Ljava_lang_String_Handler ()
		{
			if (cb_onLoaded_Ljava_lang_String_ == null)
				cb_onLoaded_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnLoaded_Ljava_lang_String_);
			return cb_onLoaded_Ljava_lang_String_;
		}

		static void n_OnLoaded_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Telrania.Sdk.Mediation.IAdListener __this = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.IAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string arrives as a borrowed reference and is converted to a managed string
			// before the implementation sees it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnLoaded (p0);
		}

		public unsafe void OnLoaded (string p0)
		{
			if (id_onLoaded_Ljava_lang_String_ == IntPtr.Zero)
				id_onLoaded_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onLoaded", "(Ljava/lang/String;)V");
			// A managed string has no Java peer, so a new Java string is created as a local
			// reference for the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_onLoaded_Ljava_lang_String_, __args);
			// Deleting the local reference right after the call keeps repeated calls from piling
			// up live local references until the JNI frame ends.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_onNoLongerAvailable;
		IntPtr id_onNoLongerAvailable;
		static Delegate GetOnNoLongerAvailableHandler ()
		{
			if (cb_onNoLongerAvailable == null)
				cb_onNoLongerAvailable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnNoLongerAvailable);
			return cb_onNoLongerAvailable;
		}

		/// <summary>
		/// No-argument bridge for onNoLongerAvailable, following the same pattern as the other
		/// parameterless callbacks.
		/// </summary>
		static void n_OnNoLongerAvailable (IntPtr jnienv, IntPtr native__this)
		{
			Com.Telrania.Sdk.Mediation.IAdListener __this = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.IAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnNoLongerAvailable ();
		}

		public void OnNoLongerAvailable ()
		{
			if (id_onNoLongerAvailable == IntPtr.Zero)
				id_onNoLongerAvailable = JNIEnv.GetMethodID (class_ref, "onNoLongerAvailable", "()V");

			JNIEnv.CallVoidMethod  (Handle, id_onNoLongerAvailable);
		}

		static Delegate cb_onOpened;
		IntPtr id_onOpened;
		static Delegate GetOnOpenedHandler ()
		{
			if (cb_onOpened == null)
				cb_onOpened = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnOpened);
			return cb_onOpened;
		}

		/// <summary>
		/// Bridge for onOpened; like the others, it does not take ownership of native__this.
		/// </summary>
		static void n_OnOpened (IntPtr jnienv, IntPtr native__this)
		{
			Com.Telrania.Sdk.Mediation.IAdListener __this = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.IAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnOpened ();
		}

		public void OnOpened ()
		{
			if (id_onOpened == IntPtr.Zero)
				id_onOpened = JNIEnv.GetMethodID (class_ref, "onOpened", "()V");

			JNIEnv.CallVoidMethod  (Handle, id_onOpened);
		}

		static Delegate cb_onRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_;
		IntPtr id_onRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_;
		static Delegate GetOnRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_Handler ()
		{
			if (cb_onRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_ == null)
				cb_onRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_);
			return cb_onRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_;
		}

		static void n_OnRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Telrania.Sdk.Mediation.IAdListener __this = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.IAdListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Reward argument is wrapped without taking ownership, the same as AdError in the
			// failure callbacks.
			Com.Telrania.Sdk.Mediation.Reward p0 = global::Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.Reward> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnRewardedVideoCompleted (p0);
		}

		public unsafe void OnRewardedVideoCompleted (Com.Telrania.Sdk.Mediation.Reward p0)
		{
			if (id_onRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_ == IntPtr.Zero)
				id_onRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_ = JNIEnv.GetMethodID (class_ref, "onRewardedVideoCompleted", "(Lcom/telrania/sdk/mediation/Reward;)V");

			JValue* __args = stackalloc JValue [1];
			// As with the AdError wrappers, the Reward peer's own handle is passed, so no local
			// reference is created or freed here.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_, __args);
		}

	}
}
