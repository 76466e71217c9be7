/*
 * Wraps a Java object that implements the Java AdsListener interface so managed code can hold it
 * as an IAdsListener and call its listener methods, and also provides the static entry points
 * through which Java calls into a managed IAdsListener. The constructor checks the handle against
 * the interface class and keeps a global reference to the object's own runtime class. Each
 * managed-to-Java method looks up its method ID on that class the first time it runs and caches
 * it. It then turns string arguments into temporary Java strings, passes other objects by handle,
 * and calls through JNI. In the other direction, each Get...Handler method builds one delegate
 * around its n_ method and caches it; that method resolves the managed receiver and arguments
 * without taking ownership and forwards the call. Dispose releases the class reference and sets
 * class_ref to zero.
 */
using Android.Runtime;
using Com.Telrania.Sdk.Common.Proguard;
using Java.Interop;
using Java.Lang;
using System;

namespace Com.Telrania.Sdk.Mediation
{
    /// <summary>
    /// Binds this type to the Java interface name; with DoNotGenerateAcw set, no Java-side class is
    /// produced for it, so it can only wrap Java objects that already exist.
    /// </summary>
    [Register("com/telrania/sdk/mediation/AdsListener", DoNotGenerateAcw = true)]
    internal class IAdsListenerInvoker : Java.Lang.Object, IAdsListener, IKeep
    {
        /// <summary>
        /// Global reference to the runtime class of the wrapped object, not to the interface; every
        /// GetMethodID call below uses it, so it must stay valid until Dispose, which deletes it
        /// and resets it to zero.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Handle of the AdsListener interface class, read from _members; Validate uses it to check
        /// that an incoming object implements the interface.
        /// </summary>
        static IntPtr java_class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Gives the base class the peer member table for the AdsListener interface, shared by all
        /// instances.
        /// </summary>
        public override JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// Reports the concrete class of the wrapped object (class_ref) as the class that JNI
        /// member lookups are made against.
        /// </summary>
        protected override IntPtr ThresholdClass => class_ref;

        /// <summary>
        /// The managed peer type registered in _members, here IAdsListenerInvoker itself.
        /// </summary>
        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Converts a raw JNI handle into an IAdsListener; transfer says whether the caller's
        /// reference is taken over, left alone, or copied.
        /// </summary>
        public static IAdsListener GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<IAdsListener>(handle, transfer);
        }

        /// <summary>
        /// Runs inside the constructor's base-call argument, so a handle of the wrong type throws
        /// before any base-class state is set up.
        /// </summary>
        private static IntPtr Validate(IntPtr handle)
        {
            // For example, a handle to a java.lang.String fails the check and throws "Unable to
            // convert instance of type 'java.lang.String' to type
            // 'com.telrania.sdk.mediation.AdsListener'."
            if (!Android.Runtime.JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                        Android.Runtime.JNIEnv.GetClassNameFromInstance(handle), "com.telrania.sdk.mediation.AdsListener"));
            // Returned unchanged so the base constructor receives the same handle it would have
            // received without the check.
            return handle;
        }

        /// <summary>
        /// Frees this instance's JNI class reference before the base class releases the object
        /// handle itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The zero check together with the reset below means a second Dispose call does not
            // delete the same global reference twice.
            if (this.class_ref != IntPtr.Zero)
                Android.Runtime.JNIEnv.DeleteGlobalRef(this.class_ref);
            this.class_ref = IntPtr.Zero;
            // Called last because the base class owns the object handle, which the constructor and
            // the call methods depend on.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wraps an existing Java object; Validate runs first, and the class lookup in the body
        /// relies on Handle already being set by the base constructor.
        /// </summary>
        public IAdsListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // GetObjectClass returns a local reference, which is only valid within the current JNI
            // frame.
            IntPtr local_ref = Android.Runtime.JNIEnv.GetObjectClass(((Android.Runtime.IJavaObject)this).Handle);
            // Promoted to a global reference so that later calls from any thread or frame can
            // still look up methods on the class.
            this.class_ref = Android.Runtime.JNIEnv.NewGlobalRef(local_ref);
            // Deleting the local copy keeps the JNI local reference table from growing each time a
            // wrapper is constructed.
            Android.Runtime.JNIEnv.DeleteLocalRef(local_ref);
        }

        /// <summary>
        /// Created lazily and shared by all instances, so the delegate for this callback is built
        /// at most once per process, barring a race on first use.
        /// </summary>
        static Delegate cb_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
#pragma warning disable 0169
        /// <summary>
        /// Nothing in this file calls these Get...Handler and n_ members, which is why the
        /// unused-member warning is switched off around them; each returns the cached delegate and
        /// creates it on first call.
        /// </summary>
        static Delegate GetOnClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler()
        {
            // JNINativeWrapper.CreateDelegate wraps the static method; the cast to
            // _JniMarshal_PPLL_V fixes a four-IntPtr shape: JNI environment, receiver, and two
            // arguments.
            if (cb_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == null)
                cb_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_OnClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_);
            return cb_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
        }

        /// <summary>
        /// Entry point for a Java-side onClicked call on an object that has a managed IAdsListener
        /// behind it; all arguments arrive as raw JNI handles.
        /// </summary>
        static void n_OnClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            // DoNotTransfer because the references belong to the calling Java frame; the managed
            // side only borrows them for the duration of this call.
            IAdsListener __this = GetObject<IAdsListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The string is copied into a managed string, so p0 stays usable after the Java local
            // reference goes away.
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Telrania.Sdk.Mediation.AdType p1 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdType>(native_p1, JniHandleOwnership.DoNotTransfer);
            // Dispatch goes through the interface, so whichever managed class implements
            // IAdsListener receives the event.
            __this.OnClicked(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Per instance rather than static, because the ID is looked up on this object's own
        /// class_ref; zero means not yet looked up.
        /// </summary>
        IntPtr id_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
        /// <summary>
        /// Calls onClicked on the wrapped Java object, passing a string and an AdType.
        /// </summary>
        public unsafe void OnClicked(string p0, global::Com.Telrania.Sdk.Mediation.AdType p1)
        {
            // The JNI signature must match the Java method exactly: one String and one AdType
            // parameter, void return.
            if (id_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == IntPtr.Zero)
                id_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = Android.Runtime.JNIEnv.GetMethodID(class_ref, "onClicked", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V");
            // Creates a Java string as a local reference, which must be freed after the call.
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString(p0);
            // The argument array lives on the stack for this call only; its slot order must follow
            // the signature's parameter order.
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            // A null managed AdType is passed as a zero handle, which Java receives as null.
            __args[1] = new JValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            Android.Runtime.JNIEnv.CallVoidMethod(((Android.Runtime.IJavaObject)this).Handle, id_onClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_, __args);
            // Frees the temporary string; the AdType handle is not deleted here because the
            // managed p1 wrapper still owns it.
            Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// Cached delegate for the Java-to-managed onClosed path; it follows the same two-argument
        /// shape as onClicked.
        /// </summary>
        static Delegate cb_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
#pragma warning disable 0169
        /// <summary>
        /// Builds the onClosed delegate once; later calls return the same instance.
        /// </summary>
        static Delegate GetOnClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler()
        {
            if (cb_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == null)
                cb_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_OnClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_);
            return cb_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
        }

        /// <summary>
        /// Java-side onClosed arrives here; the string and AdType are borrowed from the Java frame,
        /// not owned.
        /// </summary>
        static void n_OnClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IAdsListener __this = GetObject<IAdsListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Telrania.Sdk.Mediation.AdType p1 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdType>(native_p1, JniHandleOwnership.DoNotTransfer);
            // Forwards to the managed listener's OnClosed with the converted arguments.
            __this.OnClosed(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached onClosed method ID, valid only for this instance's class_ref.
        /// </summary>
        IntPtr id_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
        /// <summary>
        /// Calls onClosed on the Java object; the argument handling is the same as for OnClicked.
        /// </summary>
        public unsafe void OnClosed(string p0, global::Com.Telrania.Sdk.Mediation.AdType p1)
        {
            if (id_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == IntPtr.Zero)
                id_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = Android.Runtime.JNIEnv.GetMethodID(class_ref, "onClosed", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V");
            // Temporary Java copy of p0, deleted after the call.
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            // Calls the void Java method with two arguments from the stack array.
            Android.Runtime.JNIEnv.CallVoidMethod(((Android.Runtime.IJavaObject)this).Handle, id_onClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_, __args);
            Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// Delegate cache for onFailedToLoad, which takes three reference arguments: a String, an
        /// AdType and an AdError.
        /// </summary>
        static Delegate cb_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_;
#pragma warning disable 0169
        /// <summary>
        /// Uses the five-IntPtr marshal shape because of the extra AdError argument.
        /// </summary>
        static Delegate GetOnFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_Handler()
        {
            if (cb_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ == null)
                cb_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_V)n_OnFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_);
            return cb_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_;
        }

        /// <summary>
        /// Receives onFailedToLoad from Java; native_p2 is the AdError handle.
        /// </summary>
        static void n_OnFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            IAdsListener __this = GetObject<IAdsListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Telrania.Sdk.Mediation.AdType p1 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdType>(native_p1, JniHandleOwnership.DoNotTransfer);
            // The AdError peer is resolved without ownership, like the AdType before it.
            global::Com.Telrania.Sdk.Mediation.AdError p2 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError>(native_p2, JniHandleOwnership.DoNotTransfer);
            // Delivers the failure to the managed listener with all three converted arguments.
            __this.OnFailedToLoad(p0, p1, p2);
        }
#pragma warning restore 0169

        /// <summary>
        /// onFailedToLoad method ID, looked up on first use and kept for this instance's lifetime.
        /// </summary>
        IntPtr id_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_;
        /// <summary>
        /// Calls onFailedToLoad on the Java object.
        /// </summary>
        public unsafe void OnFailedToLoad(string p0, global::Com.Telrania.Sdk.Mediation.AdType p1, global::Com.Telrania.Sdk.Mediation.AdError p2)
        {
            if (id_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ == IntPtr.Zero)
                id_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ = Android.Runtime.JNIEnv.GetMethodID(class_ref, "onFailedToLoad", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdError;)V");
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString(p0);
            // Three slots, in signature order: String, AdType, AdError.
            JValue* __args = stackalloc JValue[3];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            // A null error is passed to Java as null through a zero handle.
            __args[2] = new JValue((p2 == null) ? IntPtr.Zero : ((Java.Lang.Object)p2).Handle);
            Android.Runtime.JNIEnv.CallVoidMethod(((Android.Runtime.IJavaObject)this).Handle, id_onFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_, __args);
            // Only the string needs freeing; the AdType and AdError handles remain owned by their
            // managed wrappers.
            Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// Delegate cache for onFailedToShow, with the same three-argument String, AdType, AdError
        /// shape as onFailedToLoad.
        /// </summary>
        static Delegate cb_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_;
#pragma warning disable 0169
        /// <summary>
        /// Builds the onFailedToShow delegate on first request.
        /// </summary>
        static Delegate GetOnFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_Handler()
        {
            if (cb_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ == null)
                cb_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_V)n_OnFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_);
            return cb_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_;
        }

        /// <summary>
        /// Java-to-managed path for onFailedToShow; arguments are converted exactly as in
        /// onFailedToLoad.
        /// </summary>
        static void n_OnFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            IAdsListener __this = GetObject<IAdsListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Telrania.Sdk.Mediation.AdType p1 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdType>(native_p1, JniHandleOwnership.DoNotTransfer);
            global::Com.Telrania.Sdk.Mediation.AdError p2 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdError>(native_p2, JniHandleOwnership.DoNotTransfer);
            // Hands the show failure to the managed listener.
            __this.OnFailedToShow(p0, p1, p2);
        }
#pragma warning restore 0169

        /// <summary>
        /// onFailedToShow method ID, cached per instance.
        /// </summary>
        IntPtr id_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_;
        /// <summary>
        /// Calls onFailedToShow on the Java object.
        /// </summary>
        public unsafe void OnFailedToShow(string p0, global::Com.Telrania.Sdk.Mediation.AdType p1, global::Com.Telrania.Sdk.Mediation.AdError p2)
        {
            // Looked up by name and the exact three-parameter descriptor; if either differs from
            // the Java method, the lookup fails.
            if (id_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ == IntPtr.Zero)
                id_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_ = Android.Runtime.JNIEnv.GetMethodID(class_ref, "onFailedToShow", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdError;)V");
            // The temporary Java string for p0 lives only until the DeleteLocalRef after the call.
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString(p0);
            // Stack array filled in signature order: String, AdType, AdError.
            JValue* __args = stackalloc JValue[3];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            __args[2] = new JValue((p2 == null) ? IntPtr.Zero : ((Java.Lang.Object)p2).Handle);
            // Void JNI call with three arguments.
            Android.Runtime.JNIEnv.CallVoidMethod(((Android.Runtime.IJavaObject)this).Handle, id_onFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_, __args);
            Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// Delegate cache for onImpression, which takes a String and an AdType.
        /// </summary>
        static Delegate cb_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
#pragma warning disable 0169
        /// <summary>
        /// Creates and caches the onImpression delegate on first call.
        /// </summary>
        static Delegate GetOnImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler()
        {
            if (cb_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == null)
                cb_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_OnImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_);
            return cb_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
        }

        /// <summary>
        /// Java-side onImpression enters managed code here.
        /// </summary>
        static void n_OnImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IAdsListener __this = GetObject<IAdsListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Telrania.Sdk.Mediation.AdType p1 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdType>(native_p1, JniHandleOwnership.DoNotTransfer);
            // Forwards the impression event to the managed listener.
            __this.OnImpression(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// onImpression method ID for this instance's class.
        /// </summary>
        IntPtr id_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
        /// <summary>
        /// Calls onImpression on the wrapped Java object.
        /// </summary>
        public unsafe void OnImpression(string p0, global::Com.Telrania.Sdk.Mediation.AdType p1)
        {
            if (id_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == IntPtr.Zero)
                id_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = Android.Runtime.JNIEnv.GetMethodID(class_ref, "onImpression", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V");
            // Converts p0 to a Java local string reference.
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            // A null AdType becomes a zero handle, which Java receives as null.
            __args[1] = new JValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            Android.Runtime.JNIEnv.CallVoidMethod(((Android.Runtime.IJavaObject)this).Handle, id_onImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_, __args);
            // Releases the local string reference after the call.
            Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// Delegate cache for onLoaded; its third argument is a second String, not an AdError.
        /// </summary>
        static Delegate cb_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Uses the five-IntPtr shape for the String, AdType, String signature.
        /// </summary>
        static Delegate GetOnLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_Handler()
        {
            if (cb_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_ == null)
                cb_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_V)n_OnLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_);
            return cb_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-side onLoaded enters here; both string arguments arrive as raw handles.
        /// </summary>
        static void n_OnLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            IAdsListener __this = GetObject<IAdsListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Telrania.Sdk.Mediation.AdType p1 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdType>(native_p1, JniHandleOwnership.DoNotTransfer);
            // The second string is copied into managed memory like the first, so p2 does not
            // depend on the Java reference after this line.
            string p2 = Android.Runtime.JNIEnv.GetString(native_p2, JniHandleOwnership.DoNotTransfer);
            // Forwards both strings and the AdType to the managed listener.
            __this.OnLoaded(p0, p1, p2);
        }
#pragma warning restore 0169

        /// <summary>
        /// onLoaded method ID, cached per instance against class_ref.
        /// </summary>
        IntPtr id_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_;
        /// <summary>
        /// Calls onLoaded on the Java object; it is the only method in this class that creates two
        /// temporary Java strings.
        /// </summary>
        public unsafe void OnLoaded(string p0, global::Com.Telrania.Sdk.Mediation.AdType p1, string p2)
        {
            if (id_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_ == IntPtr.Zero)
                id_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_ = Android.Runtime.JNIEnv.GetMethodID(class_ref, "onLoaded", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Ljava/lang/String;)V");
            // Both strings are created before the call; each becomes its own local reference.
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString(p0);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString(p2);
            JValue* __args = stackalloc JValue[3];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            // The third slot holds the second string, matching the String, AdType, String
            // descriptor.
            __args[2] = new JValue(native_p2);
            Android.Runtime.JNIEnv.CallVoidMethod(((Android.Runtime.IJavaObject)this).Handle, id_onLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_, __args);
            // Both local references are deleted after the call; if the second deletion were
            // dropped, one reference would leak per call.
            Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
            Android.Runtime.JNIEnv.DeleteLocalRef(native_p2);
        }

        /// <summary>
        /// Delegate cache for onOpened, which takes a String and an AdType.
        /// </summary>
        static Delegate cb_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
#pragma warning disable 0169
        /// <summary>
        /// Creates and caches the onOpened delegate on first call.
        /// </summary>
        static Delegate GetOnOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler()
        {
            if (cb_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == null)
                cb_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_OnOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_);
            return cb_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
        }

        /// <summary>
        /// Receives Java's onOpened call and converts its two arguments.
        /// </summary>
        static void n_OnOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IAdsListener __this = GetObject<IAdsListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Telrania.Sdk.Mediation.AdType p1 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdType>(native_p1, JniHandleOwnership.DoNotTransfer);
            // Dispatches the opened event to the managed implementation.
            __this.OnOpened(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// onOpened method ID, looked up once per instance.
        /// </summary>
        IntPtr id_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_;
        /// <summary>
        /// Calls onOpened on the Java object.
        /// </summary>
        public unsafe void OnOpened(string p0, global::Com.Telrania.Sdk.Mediation.AdType p1)
        {
            if (id_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ == IntPtr.Zero)
                id_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_ = Android.Runtime.JNIEnv.GetMethodID(class_ref, "onOpened", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V");
            // Local Java string for p0, freed after the call.
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            // Calls the void method with the two stack arguments.
            Android.Runtime.JNIEnv.CallVoidMethod(((Android.Runtime.IJavaObject)this).Handle, id_onOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_, __args);
            Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// Delegate cache for onRewardedVideoCompleted, whose second argument is a Reward rather
        /// than an AdType.
        /// </summary>
        static Delegate cb_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_;
#pragma warning disable 0169
        /// <summary>
        /// Uses the four-IntPtr shape: environment, receiver, String, Reward.
        /// </summary>
        static Delegate GetOnRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_Handler()
        {
            if (cb_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_ == null)
                cb_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_OnRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_);
            return cb_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_;
        }

        /// <summary>
        /// Java-side onRewardedVideoCompleted enters managed code here.
        /// </summary>
        static void n_OnRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IAdsListener __this = GetObject<IAdsListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // The Reward peer is resolved from the borrowed handle without taking ownership.
            global::Com.Telrania.Sdk.Mediation.Reward p1 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.Reward>(native_p1, JniHandleOwnership.DoNotTransfer);
            // Forwards the string and the Reward to the managed listener.
            __this.OnRewardedVideoCompleted(p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for onRewardedVideoCompleted, cached per instance.
        /// </summary>
        IntPtr id_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_;
        /// <summary>
        /// Calls onRewardedVideoCompleted on the Java object.
        /// </summary>
        public unsafe void OnRewardedVideoCompleted(string p0, global::Com.Telrania.Sdk.Mediation.Reward p1)
        {
            // The descriptor names Reward as the second parameter; using AdType here would not
            // match the Java method.
            if (id_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_ == IntPtr.Zero)
                id_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_ = Android.Runtime.JNIEnv.GetMethodID(class_ref, "onRewardedVideoCompleted", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/Reward;)V");
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            // A null Reward is passed to Java as null.
            __args[1] = new JValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            Android.Runtime.JNIEnv.CallVoidMethod(((Android.Runtime.IJavaObject)this).Handle, id_onRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_, __args);
            // Frees the temporary string; the Reward handle stays with its wrapper.
            Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// Delegate cache for onStateChanged, which takes a String, an AdType and an AdState.
        /// </summary>
        static Delegate cb_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_;
#pragma warning disable 0169
        /// <summary>
        /// Creates the onStateChanged delegate once, with the five-IntPtr shape.
        /// </summary>
        static Delegate GetOnStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_Handler()
        {
            if (cb_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_ == null)
                cb_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_V)n_OnStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_);
            return cb_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_;
        }

        /// <summary>
        /// Java-side onStateChanged enters here; native_p2 carries the AdState handle.
        /// </summary>
        static void n_OnStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            IAdsListener __this = GetObject<IAdsListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Telrania.Sdk.Mediation.AdType p1 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdType>(native_p1, JniHandleOwnership.DoNotTransfer);
            // The AdState peer is obtained without taking ownership of the Java reference.
            global::Com.Telrania.Sdk.Mediation.AdState p2 = Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.AdState>(native_p2, JniHandleOwnership.DoNotTransfer);
            // Passes the state change on to the managed listener.
            __this.OnStateChanged(p0, p1, p2);
        }
#pragma warning restore 0169

        /// <summary>
        /// onStateChanged method ID, per instance.
        /// </summary>
        IntPtr id_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_;
        /// <summary>
        /// Calls onStateChanged on the wrapped Java object.
        /// </summary>
        public unsafe void OnStateChanged(string p0, global::Com.Telrania.Sdk.Mediation.AdType p1, global::Com.Telrania.Sdk.Mediation.AdState p2)
        {
            if (id_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_ == IntPtr.Zero)
                id_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_ = Android.Runtime.JNIEnv.GetMethodID(class_ref, "onStateChanged", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdState;)V");
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString(p0);
            // Three slots: String, AdType, AdState.
            JValue* __args = stackalloc JValue[3];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
            // A null AdState is passed to Java as null through a zero handle.
            __args[2] = new JValue((p2 == null) ? IntPtr.Zero : ((Java.Lang.Object)p2).Handle);
            Android.Runtime.JNIEnv.CallVoidMethod(((Android.Runtime.IJavaObject)this).Handle, id_onStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_, __args);
            // Deletes the one temporary string created for this call.
            Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// Static member table keyed on the Java interface name and this type; java_class_ref,
        /// JniPeerMembers and ThresholdType all read from it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/telrania/sdk/mediation/AdsListener", typeof(IAdsListenerInvoker));
    }
}
