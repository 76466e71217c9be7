/*
 * Binds a Java listener class that reports ad events so managed code can both call its methods and
 * override them. A managed call enters a public virtual method, which turns strings into JNI local
 * references, packs every argument into a stack array and invokes the Java method by name and
 * signature through the shared _members table. A call from Java into a managed subclass enters a
 * static n_ method, which the runtime finds through the Handler getter named in that method's
 * Register attribute. Each n_ method turns the JNI handles back into managed objects and calls the
 * virtual method, so an override sees ordinary strings and wrapper objects. All members rely on
 * the one static _members table for the class handle, method lookup and threshold type.
 */
using System;
using Android.Runtime;
using Com.Telrania.Sdk.Mediation;
using Java.Interop;

namespace Com.Telrania.Sdk.Mediation
{
	/// <summary>
	/// DoNotGenerateAcw=true tells the build to emit no Java wrapper for this class, so the Java
	/// class named here has to exist already in the loaded Java code.
	/// </summary>
	[Register ("com/telrania/sdk/mediation/JniAdsListener", DoNotGenerateAcw=true)]
	public class JniAdsListener : Java.Lang.Object, global::Com.Telrania.Sdk.Common.Proguard.IKeep, IAdsListener
	{
		/// <summary>
		/// Reads the class handle out of the static _members table, so it is valid once the type's
		/// static fields are initialized.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer decides whether this peer takes over
		/// the given reference or only borrows it.
		/// </summary>
		protected JniAdsListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Binds to the Java no-argument constructor, whose JNI signature is "()V".
		/// </summary>
		[Register(".ctor", "()V", "")]
		public unsafe JniAdsListener() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached to this instance, so making
			// another Java object here would leave two peers for one managed object.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// Passes the runtime type rather than typeof(JniAdsListener), so that for a managed
			// subclass the lookup can pick that subclass's own Java class.
			var __o = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), null);
			// The handle has to be set before FinishCreateInstance runs the Java constructor, so
			// that any callback made during construction finds this peer; TransferLocalRef lets
			// the peer take over the local reference returned by StartCreateInstance.
			SetHandle(__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(__id, this, null);
		}

#pragma warning disable CS0169
		/// <summary>
		/// Caches the marshalling delegate for onClicked; it stays null until the runtime first
		/// asks for the handler.
		/// </summary>
		static Delegate cb_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
#pragma warning restore CS0169

		/// <summary>
		/// The runtime calls this getter, named in OnClicked's Register attribute, when it binds
		/// the Java native method; later calls return the same cached delegate.
		/// </summary>
		static Delegate GetOnClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler ()
		{
			// CreateDelegate wraps the static n_ method so that a managed exception is handled at
			// the boundary and not thrown straight into the Java caller; the cast fixes the
			// delegate to the four-IntPtr, void-returning shape of that method.
			if (cb_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == null)
				cb_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_);

			return cb_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
		}

		/// <summary>
		/// Entry point when Java calls onClicked on an object whose managed peer is this class or a
		/// subclass; the arguments arrive as raw JNI handles.
		/// </summary>
		static void n_OnClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Resolves the receiving handle to its existing managed peer; DoNotTransfer because
			// Java still owns every reference passed in for the length of the call.
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.JniAdsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.GetString returns null for a zero handle, so a null Java string reaches the
			// managed method as null.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdType> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch here is what lets a managed override receive the Java callback.
			__this.OnClicked (p0, p1);
		}

#pragma warning disable CS0169
		/// <summary>
		/// Cached delegate for onClosed, built lazily like the others.
		/// </summary>
		static Delegate cb_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
#pragma warning restore CS0169

		/// <summary>
		/// Named in OnClosed's Register attribute so the runtime can bind Java's onClosed to
		/// n_OnClosed.
		/// </summary>
		static Delegate GetOnClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler ()
		{
			if (cb_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == null)
				cb_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_);

			return cb_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
		}

		/// <summary>
		/// Same unmarshalling as the clicked path: string first, then the AdType wrapper, both
		/// borrowed.
		/// </summary>
		static void n_OnClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.JniAdsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdType> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnClosed (p0, p1);
		}

#pragma warning disable CS0169
		/// <summary>
		/// Cached delegate for onFailedToLoad, which takes three object references and so uses the
		/// three-reference delegate shape.
		/// </summary>
		static Delegate cb_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_;
#pragma warning restore CS0169

		/// <summary>
		/// Builds the delegate once with _JniMarshal_PPLLL_V, matching the five-IntPtr signature of
		/// n_OnFailedToLoad.
		/// </summary>
		static Delegate GetOnFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_Handler ()
		{
			if (cb_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ == null)
				cb_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_);

			return cb_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_;
		}

		/// <summary>
		/// The third handle is wrapped as an AdError; a zero handle gives a null wrapper, as with
		/// AdType.
		/// </summary>
		static void n_OnFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.JniAdsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdType> (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdError> (native_p2, JniHandleOwnership.DoNotTransfer);
			// Passes the error wrapper unchanged, so an override sees the same Java AdError object
			// the listener received.
			__this.OnFailedToLoad (p0, p1, p2);
		}

#pragma warning disable CS0169
		/// <summary>
		/// Cached delegate for onFailedToShow, same shape as the load-failure callback.
		/// </summary>
		static Delegate cb_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_;
#pragma warning restore CS0169

		/// <summary>
		/// Name must stay identical to the third argument of OnFailedToShow's Register attribute,
		/// or the runtime cannot find the handler.
		/// </summary>
		static Delegate GetOnFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_Handler ()
		{
			if (cb_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ == null)
				cb_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_);

			return cb_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_;
		}

		/// <summary>
		/// Unmarshals the string, AdType and AdError in the same order as the Java signature before
		/// dispatching.
		/// </summary>
		static void n_OnFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.JniAdsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdType> (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdError> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnFailedToShow (p0, p1, p2);
		}

#pragma warning disable CS0169
		/// <summary>
		/// Cached delegate for onImpression, a two-reference callback.
		/// </summary>
		static Delegate cb_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
#pragma warning restore CS0169

		/// <summary>
		/// Returns the delegate the runtime binds to Java's onImpression.
		/// </summary>
		static Delegate GetOnImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler ()
		{
			if (cb_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == null)
				cb_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_);

			return cb_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
		}

		/// <summary>
		/// Converts the string and AdType handles, then calls the virtual OnImpression.
		/// </summary>
		static void n_OnImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.JniAdsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdType> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnImpression (p0, p1);
		}

#pragma warning disable CS0169
		/// <summary>
		/// Cached delegate for onLoaded, whose third argument is a second string rather than a
		/// wrapper object.
		/// </summary>
		static Delegate cb_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_;
#pragma warning restore CS0169

		/// <summary>
		/// Uses the three-reference shape because onLoaded takes string, AdType and string.
		/// </summary>
		static Delegate GetOnLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_Handler ()
		{
			if (cb_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_ == null)
				cb_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_);

			return cb_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_;
		}

		/// <summary>
		/// Both string handles go through JNIEnv.GetString; only the middle handle becomes a
		/// wrapper object.
		/// </summary>
		static void n_OnLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.JniAdsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdType> (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnLoaded (p0, p1, p2);
		}

#pragma warning disable CS0169
		/// <summary>
		/// Cached delegate for onOpened, a two-reference callback.
		/// </summary>
		static Delegate cb_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
#pragma warning restore CS0169

		/// <summary>
		/// Returns the delegate bound to Java's onOpened, created on first request.
		/// </summary>
		static Delegate GetOnOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler ()
		{
			if (cb_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == null)
				cb_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_);

			return cb_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
		}

		/// <summary>
		/// Unmarshals string and AdType, then dispatches to OnOpened.
		/// </summary>
		static void n_OnOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.JniAdsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdType> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnOpened (p0, p1);
		}

#pragma warning disable CS0169
		/// <summary>
		/// Cached delegate for onRewardedVideoCompleted, whose second argument is a Reward rather
		/// than an AdType.
		/// </summary>
		static Delegate cb_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_;
#pragma warning restore CS0169

		/// <summary>
		/// Two object references, so it shares the _JniMarshal_PPLL_V shape with the clicked and
		/// closed paths.
		/// </summary>
		static Delegate GetOnRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_Handler ()
		{
			if (cb_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_ == null)
				cb_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_);

			return cb_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_;
		}

		/// <summary>
		/// Wraps the second handle as Reward; the Java signature in the Register attribute has to
		/// agree with this type.
		/// </summary>
		static void n_OnRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.JniAdsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.Reward> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnRewardedVideoCompleted (p0, p1);
		}

#pragma warning disable CS0169
		/// <summary>
		/// Cached delegate for onStateChanged, which carries an AdState as its third argument.
		/// </summary>
		static Delegate cb_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_;
#pragma warning restore CS0169

		/// <summary>
		/// Three references, so the three-reference delegate shape is used.
		/// </summary>
		static Delegate GetOnStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_Handler ()
		{
			if (cb_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_ == null)
				cb_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_);

			return cb_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_;
		}

		/// <summary>
		/// Wraps the third handle as AdState before calling OnStateChanged.
		/// </summary>
		static void n_OnStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.JniAdsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdType> (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.AdState> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnStateChanged (p0, p1, p2);
		}

#pragma warning disable CS0169
		/// <summary>
		/// Cached delegate for sendEventToCpp, the only callback here that takes four arguments,
		/// all strings.
		/// </summary>
		static Delegate cb_sendEventToCpp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning restore CS0169

		/// <summary>
		/// Uses _JniMarshal_PPLLLL_V to match the six-IntPtr signature of n_SendEventToCpp.
		/// </summary>
		static Delegate GetSendEventToCpp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_sendEventToCpp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_sendEventToCpp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_V) n_SendEventToCpp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);

			return cb_sendEventToCpp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// All four handles are Java strings, each converted with GetString and each null if its
		/// handle is zero.
		/// </summary>
		static void n_SendEventToCpp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.JniAdsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			var p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.SendEventToCpp (p0, p1, p2, p3);
		}

		/// <summary>
		/// Maps the JNI class name to this managed type; every method invocation, the class handle
		/// and the threshold members are resolved through this single instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/mediation/JniAdsListener", typeof (JniAdsListener));

		/// <summary>
		/// Hands the base class the same member table, so inherited Java.Lang.Object logic looks up
		/// methods on this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base class compares an instance against this class and ThresholdType to tell whether
		/// it is exactly this bound type or a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Register gives the Java name, JNI signature and handler getter; the getter name links
		/// this method to the n_ path for overrides.
		/// </summary>
		[Register ("onClicked", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", "GetOnClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler")]
		public virtual unsafe void OnClicked (global::System.String p0, global::Com.Telrania.Sdk.Mediation.AdType p1)
		{
			// NewString creates a JNI local reference, or returns zero for null, and it has to be
			// deleted after the call to avoid filling the local reference table.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Two-slot argument array on the stack, released automatically when the method
				// returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// A null AdType is passed as a zero handle, which the Java side receives as null.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The string key joins the Java method name and its JNI signature with a dot;
				// _members resolves it to the Java method on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onClicked.(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", this, __args);
			} finally {
				// Runs even if the Java call throws, so the string reference is never left behind.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Same pattern as OnClicked; only the Java method name differs.
		/// </summary>
		[Register ("onClosed", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", "GetOnClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler")]
		public virtual unsafe void OnClosed (global::System.String p0, global::Com.Telrania.Sdk.Mediation.AdType p1)
		{
			// Local reference for the string argument, released in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Invokes Java's onClosed with the string and the AdType handle.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onClosed.(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Three-argument variant: string, AdType and AdError.
		/// </summary>
		[Register ("onFailedToLoad", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdError;)V", "GetOnFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_Handler")]
		public virtual unsafe void OnFailedToLoad (global::System.String p0, global::Com.Telrania.Sdk.Mediation.AdType p1, global::Com.Telrania.Sdk.Mediation.AdError p2)
		{
			// Only the string needs a new local reference; the wrapper objects already own their
			// handles.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Three slots, filled in the order of the JNI signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// A null AdError is sent as a zero handle.
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onFailedToLoad.(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdError;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Same layout as OnFailedToLoad, targeting Java's onFailedToShow.
		/// </summary>
		[Register ("onFailedToShow", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdError;)V", "GetOnFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_Handler")]
		public virtual unsafe void OnFailedToShow (string p0, AdType p1, AdError p2)
		{
			// The single string argument is the only reference this method creates and must free.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// Argument order in __args has to match the signature in this key, or Java reads
				// the wrong values.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onFailedToShow.(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdError;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Two-argument call to Java's onImpression.
		/// </summary>
		[Register ("onImpression", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", "GetOnImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler")]
		public virtual unsafe void OnImpression (global::System.String p0, global::Com.Telrania.Sdk.Mediation.AdType p1)
		{
			// Creates the string reference released in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Invokes Java's onImpression through _members.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onImpression.(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Two string arguments here, at positions zero and two, with AdType between them.
		/// </summary>
		[Register ("onLoaded", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Ljava/lang/String;)V", "GetOnLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_Handler")]
		public virtual unsafe void OnLoaded (string p0, AdType p1, string p2)
		{
			// Both strings get their own local reference before the try block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The third slot holds the second string's reference rather than an object handle.
				__args [2] = new JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onLoaded.(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Ljava/lang/String;)V", this, __args);
			} finally {
				// Both references are deleted in the finally block, whatever the Java call does.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Two-argument call to Java's onOpened.
		/// </summary>
		[Register ("onOpened", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", "GetOnOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler")]
		public virtual unsafe void OnOpened (string p0, AdType p1)
		{
			// String reference created here and deleted in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Invokes Java's onOpened with the string and AdType handle.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onOpened.(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The second parameter is a Reward; its handle, or zero for null, fills slot one.
		/// </summary>
		[Register ("onRewardedVideoCompleted", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/Reward;)V", "GetOnRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_Handler")]
		public virtual unsafe void OnRewardedVideoCompleted (string p0, Reward p1)
		{
			// Only the string needs a local reference here.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Invokes Java's onRewardedVideoCompleted through _members.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onRewardedVideoCompleted.(Ljava/lang/String;Lcom/telrania/sdk/mediation/Reward;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Three-argument call whose last argument is an AdState.
		/// </summary>
		[Register ("onStateChanged", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdState;)V", "GetOnStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_Handler")]
		public virtual unsafe void OnStateChanged (string p0, AdType p1, AdState p2)
		{
			// The single string reference is freed after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// A null AdState is sent as a zero handle.
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onStateChanged.(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdState;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// All four parameters are strings, so every argument needs its own local reference.
		/// </summary>
		[Register ("sendEventToCpp", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetSendEventToCpp_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void SendEventToCpp (string p0, string p1, string p2, string p3)
		{
			// Four local references are created up front, one per string, each zero when its
			// string is null.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				// Four slots, one per string in signature order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				// Invokes Java's sendEventToCpp with the four string references.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendEventToCpp.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Each of the four references is deleted in the finally block, so none outlives
				// the call.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}
	}

}
