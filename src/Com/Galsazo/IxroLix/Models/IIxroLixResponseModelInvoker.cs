/*
 * Exposes a Java object that implements the response model interface as a managed
 * IIxroLixResponseModel. The constructor first checks the handle against the interface class held
 * by _members, then keeps a global reference to the object's own runtime class. Each property
 * getter looks up its Java getter on that class the first time it is read, caches the method ID in
 * an instance field, and calls it through JNI, turning strings, lists and nested models into
 * managed values. Each getter also has a static n_ callback that works the other way: it finds the
 * managed object behind a Java this pointer and returns the property as a JNI value. Dispose
 * releases the class reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galsazo.IxroLix.Models {
	/// <summary>
	/// Wraps a Java object that implements the interface, so managed code can read it through
	/// IIxroLixResponseModel. DoNotTransfer-free wrapping only: DoNotGenerateAcw stops an Android
	/// callable wrapper being built, so this type is never created from the Java side.
	/// </summary>
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/IIxroLixResponseModel", DoNotGenerateAcw=true)]
	internal class IIxroLixResponseModelInvoker : global::Java.Lang.Object, IIxroLixResponseModel {
		/// <summary>
		/// Handle of the Java interface class, resolved by name through _members. Validate tests
		/// incoming objects against it. It differs from class_ref, which is the runtime class of
		/// one wrapped instance.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Ties every instance to the one static member table declared at the end of the class.
		/// </summary>
		public override JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Reports the wrapped object's concrete runtime class, not the interface class, to the
		/// Java.Lang.Object base. Once Dispose has run, this is zero.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return class_ref;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class, owned by this instance. The
		/// constructor creates it and Dispose deletes it. Every method ID below is looked up on it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject so callers get the result typed as the interface. The transfer
		/// flag decides whether the wrapper takes over the JNI reference it is given.
		/// </summary>
		public static new Com.Galsazo.IxroLix.Models.IIxroLixResponseModel GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor. A handle whose object does not implement
		/// the interface therefore throws InvalidCastException before the base constructor receives
		/// the handle and before any wrapper state is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The message puts the object's actual Java class name beside the expected interface
			// name. For example, a java.lang.String handle would be reported as java.lang.String.
			if (!Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.galsazo.one.reward.models.IIxroLixResponseModel"));
			return handle;
		}

		/// <summary>
		/// Frees the class reference first, then lets the base release the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing after the delete means a second Dispose call skips DeleteGlobalRef instead
			// of freeing the same reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate has already run when this body starts, so Handle holds a checked reference.
		/// </summary>
		public IIxroLixResponseModelInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Asks for the runtime class of the wrapped object rather than the interface class.
			// Method lookups then resolve against the concrete implementation.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// A local reference is only valid in the current JNI frame, so it is promoted to a
			// global one that outlives this call. The local reference is then deleted so it does
			// not keep a slot in the local reference table.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate that is built on first request and then reused, so repeated calls to the
		/// handler getter return the same object.
		/// </summary>
		static Delegate cb_getApiVersion;
#pragma warning disable 0169
		static Delegate GetGetApiVersionHandler ()
		{
			if (cb_getApiVersion == null)
				cb_getApiVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetApiVersion);
			return cb_getApiVersion;
		}

		/// <summary>
		/// Turns a Java-side call into the managed one. It finds the managed object behind
		/// native__this without taking ownership of that reference, reads the property, and returns
		/// a new Java string as a local reference.
		/// </summary>
		static IntPtr n_GetApiVersion (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ApiVersion);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached per instance rather than statically because it is resolved on class_ref, which
		/// can differ between instances. It stays zero until the first read.
		/// </summary>
		IntPtr id_getApiVersion;
		public unsafe string ApiVersion {
			get {
				if (id_getApiVersion == IntPtr.Zero)
					id_getApiVersion = JNIEnv.GetMethodID (class_ref, "getApiVersion", "()Ljava/lang/String;");
				// CallObjectMethod returns a new local reference. TransferLocalRef lets GetString
				// release it after building the managed string.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getApiVersion), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getAppRewards;
#pragma warning disable 0169
		static Delegate GetGetAppRewardsHandler ()
		{
			if (cb_getAppRewards == null)
				cb_getAppRewards = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAppRewards);
			return cb_getAppRewards;
		}

		static IntPtr n_GetAppRewards (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the managed model back into a JNI local reference for the
			// Java caller.
			return JNIEnv.ToLocalJniHandle (__this.AppRewards);
		}
#pragma warning restore 0169

		IntPtr id_getAppRewards;
		public unsafe global::Com.Galsazo.IxroLix.Models.IAppRewardsModel AppRewards {
			get {
				if (id_getAppRewards == IntPtr.Zero)
					id_getAppRewards = JNIEnv.GetMethodID (class_ref, "getAppRewards", "()Lcom/galsazo/one/reward/models/IAppRewardsModel;");
				// GetObject wraps the result with TransferLocalRef, so the returned wrapper takes
				// over the local reference produced by CallObjectMethod.
				return global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IAppRewardsModel> (JNIEnv.CallObjectMethod (Handle, id_getAppRewards), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getConfig;
#pragma warning disable 0169
		static Delegate GetGetConfigHandler ()
		{
			if (cb_getConfig == null)
				cb_getConfig = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConfig);
			return cb_getConfig;
		}

		static IntPtr n_GetConfig (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Config);
		}
#pragma warning restore 0169

		IntPtr id_getConfig;
		public unsafe global::Com.Galsazo.IxroLix.Models.IIxroLixConfigModel Config {
			get {
				if (id_getConfig == IntPtr.Zero)
					id_getConfig = JNIEnv.GetMethodID (class_ref, "getConfig", "()Lcom/galsazo/one/reward/models/IIxroLixConfigModel;");
				// The nested config model is wrapped the same way as AppRewards, typed as
				// IIxroLixConfigModel.
				return global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixConfigModel> (JNIEnv.CallObjectMethod (Handle, id_getConfig), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getExchangeRate;
#pragma warning disable 0169
		static Delegate GetGetExchangeRateHandler ()
		{
			if (cb_getExchangeRate == null)
				cb_getExchangeRate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetExchangeRate);
			return cb_getExchangeRate;
		}

		static IntPtr n_GetExchangeRate (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ExchangeRate);
		}
#pragma warning restore 0169

		IntPtr id_getExchangeRate;
		public unsafe global::Com.Galsazo.IxroLix.Models.IExchangeRateModel ExchangeRate {
			get {
				if (id_getExchangeRate == IntPtr.Zero)
					id_getExchangeRate = JNIEnv.GetMethodID (class_ref, "getExchangeRate", "()Lcom/galsazo/one/reward/models/IExchangeRateModel;");
				// The JNI signature names the exact Java return type, so it must match the Java
				// declaration or GetMethodID fails.
				return global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IExchangeRateModel> (JNIEnv.CallObjectMethod (Handle, id_getExchangeRate), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getExpiration;
#pragma warning disable 0169
		static Delegate GetGetExpirationHandler ()
		{
			if (cb_getExpiration == null)
				cb_getExpiration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetExpiration);
			return cb_getExpiration;
		}

		/// <summary>
		/// Primitive results such as this 64-bit long pass straight through JNI, with no reference
		/// to create or release.
		/// </summary>
		static long n_GetExpiration (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Expiration;
		}
#pragma warning restore 0169

		IntPtr id_getExpiration;
		public unsafe long Expiration {
			get {
				if (id_getExpiration == IntPtr.Zero)
					id_getExpiration = JNIEnv.GetMethodID (class_ref, "getExpiration", "()J");
				return JNIEnv.CallLongMethod (Handle, id_getExpiration);
			}
		}

		static Delegate cb_isMessagesEnabled;
#pragma warning disable 0169
		static Delegate GetIsMessagesEnabledHandler ()
		{
			if (cb_isMessagesEnabled == null)
				cb_isMessagesEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMessagesEnabled);
			return cb_isMessagesEnabled;
		}

		/// <summary>
		/// Returns the managed bool directly, because JNI booleans need no handle.
		/// </summary>
		static bool n_IsMessagesEnabled (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMessagesEnabled;
		}
#pragma warning restore 0169

		IntPtr id_isMessagesEnabled;
		public unsafe bool IsMessagesEnabled {
			get {
				if (id_isMessagesEnabled == IntPtr.Zero)
					id_isMessagesEnabled = JNIEnv.GetMethodID (class_ref, "isMessagesEnabled", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isMessagesEnabled);
			}
		}

		static Delegate cb_isObsoleteApi;
#pragma warning disable 0169
		static Delegate GetIsObsoleteApiHandler ()
		{
			if (cb_isObsoleteApi == null)
				cb_isObsoleteApi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsObsoleteApi);
			return cb_isObsoleteApi;
		}

		static bool n_IsObsoleteApi (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsObsoleteApi;
		}
#pragma warning restore 0169

		IntPtr id_isObsoleteApi;
		public unsafe bool IsObsoleteApi {
			get {
				if (id_isObsoleteApi == IntPtr.Zero)
					id_isObsoleteApi = JNIEnv.GetMethodID (class_ref, "isObsoleteApi", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isObsoleteApi);
			}
		}

		static Delegate cb_getPromotions;
#pragma warning disable 0169
		static Delegate GetGetPromotionsHandler ()
		{
			if (cb_getPromotions == null)
				cb_getPromotions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPromotions);
			return cb_getPromotions;
		}

		static IntPtr n_GetPromotions (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaList converts the managed list into a Java list handle for the caller.
			return Android.Runtime.JavaList<global::Com.Galsazo.IxroLix.Models.IPromotionModel>.ToLocalJniHandle (__this.Promotions);
		}
#pragma warning restore 0169

		IntPtr id_getPromotions;
		public unsafe global::System.Collections.Generic.IList<global::Com.Galsazo.IxroLix.Models.IPromotionModel> Promotions {
			get {
				if (id_getPromotions == IntPtr.Zero)
					id_getPromotions = JNIEnv.GetMethodID (class_ref, "getPromotions", "()Ljava/util/List;");
				// FromJniHandle wraps the returned list and takes over its local reference.
				return Android.Runtime.JavaList<global::Com.Galsazo.IxroLix.Models.IPromotionModel>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getPromotions), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getPromotionsModel;
#pragma warning disable 0169
		static Delegate GetGetPromotionsModelHandler ()
		{
			if (cb_getPromotionsModel == null)
				cb_getPromotionsModel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPromotionsModel);
			return cb_getPromotionsModel;
		}

		static IntPtr n_GetPromotionsModel (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.PromotionsModel);
		}
#pragma warning restore 0169

		IntPtr id_getPromotionsModel;
		public unsafe global::Com.Galsazo.IxroLix.Models.IPromotionsModel PromotionsModel {
			get {
				if (id_getPromotionsModel == IntPtr.Zero)
					id_getPromotionsModel = JNIEnv.GetMethodID (class_ref, "getPromotionsModel", "()Lcom/galsazo/one/reward/models/IPromotionsModel;");
				return global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IPromotionsModel> (JNIEnv.CallObjectMethod (Handle, id_getPromotionsModel), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getRawData;
#pragma warning disable 0169
		static Delegate GetGetRawDataHandler ()
		{
			if (cb_getRawData == null)
				cb_getRawData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRawData);
			return cb_getRawData;
		}

		static IntPtr n_GetRawData (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Uses the same string path as n_GetApiVersion: a new Java string returned as a local
			// reference.
			return JNIEnv.NewString (__this.RawData);
		}
#pragma warning restore 0169

		IntPtr id_getRawData;
		public unsafe string RawData {
			get {
				if (id_getRawData == IntPtr.Zero)
					id_getRawData = JNIEnv.GetMethodID (class_ref, "getRawData", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getRawData), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getStatus;
#pragma warning disable 0169
		static Delegate GetGetStatusHandler ()
		{
			if (cb_getStatus == null)
				cb_getStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStatus);
			return cb_getStatus;
		}

		static IntPtr n_GetStatus (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Status);
		}
#pragma warning restore 0169

		IntPtr id_getStatus;
		public unsafe global::Com.Galsazo.IxroLix.Models.IStatusModel Status {
			get {
				if (id_getStatus == IntPtr.Zero)
					id_getStatus = JNIEnv.GetMethodID (class_ref, "getStatus", "()Lcom/galsazo/one/reward/models/IStatusModel;");
				// Status is wrapped through GetObject as IStatusModel, owning the local reference
				// just like the other nested models.
				return global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IStatusModel> (JNIEnv.CallObjectMethod (Handle, id_getStatus), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getStatusChangeEvent;
#pragma warning disable 0169
		static Delegate GetGetStatusChangeEventHandler ()
		{
			if (cb_getStatusChangeEvent == null)
				cb_getStatusChangeEvent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStatusChangeEvent);
			return cb_getStatusChangeEvent;
		}

		static IntPtr n_GetStatusChangeEvent (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.StatusChangeEvent);
		}
#pragma warning restore 0169

		IntPtr id_getStatusChangeEvent;
		public unsafe global::Com.Galsazo.IxroLix.Models.IStatusChangeModel StatusChangeEvent {
			get {
				if (id_getStatusChangeEvent == IntPtr.Zero)
					id_getStatusChangeEvent = JNIEnv.GetMethodID (class_ref, "getStatusChangeEvent", "()Lcom/galsazo/one/reward/models/IStatusChangeModel;");
				// StatusChangeEvent is read in the same way as Status, but as IStatusChangeModel.
				return global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IStatusChangeModel> (JNIEnv.CallObjectMethod (Handle, id_getStatusChangeEvent), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getTimestamp;
#pragma warning disable 0169
		static Delegate GetGetTimestampHandler ()
		{
			if (cb_getTimestamp == null)
				cb_getTimestamp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTimestamp);
			return cb_getTimestamp;
		}

		static long n_GetTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Timestamp;
		}
#pragma warning restore 0169

		IntPtr id_getTimestamp;
		public unsafe long Timestamp {
			get {
				if (id_getTimestamp == IntPtr.Zero)
					id_getTimestamp = JNIEnv.GetMethodID (class_ref, "getTimestamp", "()J");
				// Like Expiration, this is read through CallLongMethod with no reference handling.
				return JNIEnv.CallLongMethod (Handle, id_getTimestamp);
			}
		}

		static Delegate cb_getUnreadMessageCount;
#pragma warning disable 0169
		static Delegate GetGetUnreadMessageCountHandler ()
		{
			if (cb_getUnreadMessageCount == null)
				cb_getUnreadMessageCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetUnreadMessageCount);
			return cb_getUnreadMessageCount;
		}

		static int n_GetUnreadMessageCount (IntPtr jnienv, IntPtr native__this)
		{
			Com.Galsazo.IxroLix.Models.IIxroLixResponseModel __this = global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IIxroLixResponseModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Ints cross JNI by value, so the managed count is returned unchanged.
			return __this.UnreadMessageCount;
		}
#pragma warning restore 0169

		IntPtr id_getUnreadMessageCount;
		public unsafe int UnreadMessageCount {
			get {
				if (id_getUnreadMessageCount == IntPtr.Zero)
					id_getUnreadMessageCount = JNIEnv.GetMethodID (class_ref, "getUnreadMessageCount", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getUnreadMessageCount);
			}
		}

		/// <summary>
		/// Static table that names the Java interface and this managed type. java_class_ref,
		/// JniPeerMembers and ThresholdType all read from it. As a static field initializer, it is
		/// set before any static or instance member of the class first runs.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/galsazo/one/reward/models/IIxroLixResponseModel", typeof (IIxroLixResponseModelInvoker));
	}
}
