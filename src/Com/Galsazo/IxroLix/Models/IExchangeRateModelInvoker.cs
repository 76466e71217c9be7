/*
 * Wraps a Java object implementing the exchange-rate interface named in Register and forwards each
 * member over JNI to the Java method of the same name. Through it, managed code can read a
 * currency string, a long expiration value, two separate boolean expiry checks and two
 * IBonusMultiplierModel sub-objects. It can also convert a float amount into an int count, with
 * one overload that additionally passes a BoolWrapper. The constructor validates the handle and
 * holds a global reference to the object's runtime class, against which every method ID is
 * resolved on first use and then cached. Object results come back as wrappers that take ownership
 * of the returned local reference; the n_ methods convert managed results into JNI values for Java
 * callers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galsazo.IxroLix.Models {

	[Register ("com/galsazo/one/reward/models/IExchangeRateModel", DoNotGenerateAcw=true)]
	internal class IExchangeRateModelInvoker : global::Java.Lang.Object, IExchangeRateModel {

		/// <summary>
		/// Shared peer metadata; java_class_ref derives the interface class from it for the
		/// instance check in Validate.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/galsazo/one/reward/models/IExchangeRateModel", typeof (IExchangeRateModelInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Per-instance global reference to the wrapped object's concrete class; all cached method
		/// IDs below belong to it.
		/// </summary>
		IntPtr class_ref;

		public static IExchangeRateModel GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IExchangeRateModel> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Checked before the base constructor stores the handle, so a wrong object type fails
			// with InvalidCastException instead of failing later inside a JNI call.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.galsazo.one.reward.models.IExchangeRateModel"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference once and zeroes it, so a repeated Dispose is
			// harmless, then lets the base release the object handle.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IExchangeRateModelInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class comes back as a local reference, which is made global so cached lookups
			// stay valid beyond this frame, then the local is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getCurrency;
		static Delegate GetGetCurrencyHandler ()
		{
			if (cb_getCurrency == null)
				cb_getCurrency = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrency);
			return cb_getCurrency;
		}

		static IntPtr n_GetCurrency (IntPtr jnienv, IntPtr native__this)
		{
			IExchangeRateModel __this = global::Java.Lang.Object.GetObject<IExchangeRateModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string is returned to Java as a newly created Java string.
			return JNIEnv.NewString (__this.Currency);
		}

		IntPtr id_getCurrency;
		public unsafe string Currency {
			get {
				if (id_getCurrency == IntPtr.Zero)
					id_getCurrency = JNIEnv.GetMethodID (class_ref, "getCurrency", "()Ljava/lang/String;");
				// TransferLocalRef hands the returned local string reference to GetString, which
				// converts it to a managed string and releases the local reference.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCurrency), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getExpiration;
		static Delegate GetGetExpirationHandler ()
		{
			if (cb_getExpiration == null)
				cb_getExpiration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetExpiration);
			return cb_getExpiration;
		}

		static long n_GetExpiration (IntPtr jnienv, IntPtr native__this)
		{
			IExchangeRateModel __this = global::Java.Lang.Object.GetObject<IExchangeRateModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Expiration;
		}

		IntPtr id_getExpiration;
		public unsafe long Expiration {
			get {
				if (id_getExpiration == IntPtr.Zero)
					id_getExpiration = JNIEnv.GetMethodID (class_ref, "getExpiration", "()J");
				// "()J": the expiration is read as a raw Java long with no unit conversion here.
				return JNIEnv.CallLongMethod  (Handle, id_getExpiration);
			}
		}


		static Delegate cb_isExchangeRateExpired;
		static Delegate GetIsExchangeRateExpiredHandler ()
		{
			if (cb_isExchangeRateExpired == null)
				cb_isExchangeRateExpired = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsExchangeRateExpired);
			return cb_isExchangeRateExpired;
		}

		static bool n_IsExchangeRateExpired (IntPtr jnienv, IntPtr native__this)
		{
			IExchangeRateModel __this = global::Java.Lang.Object.GetObject<IExchangeRateModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the managed implementation's flag to the Java caller.
			return __this.IsExchangeRateExpired;
		}

		IntPtr id_isExchangeRateExpired;
		public unsafe bool IsExchangeRateExpired {
			get {
				// isExchangeRateExpired and isExpired are distinct Java methods, each with its own
				// cached ID; this code does not link their results.
				if (id_isExchangeRateExpired == IntPtr.Zero)
					id_isExchangeRateExpired = JNIEnv.GetMethodID (class_ref, "isExchangeRateExpired", "()Z");
				return JNIEnv.CallBooleanMethod  (Handle, id_isExchangeRateExpired);
			}
		}


		static Delegate cb_isExpired;
		static Delegate GetIsExpiredHandler ()
		{
			if (cb_isExpired == null)
				cb_isExpired = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsExpired);
			return cb_isExpired;
		}

		static bool n_IsExpired (IntPtr jnienv, IntPtr native__this)
		{
			IExchangeRateModel __this = global::Java.Lang.Object.GetObject<IExchangeRateModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsExpired;
		}

		IntPtr id_isExpired;
		public unsafe bool IsExpired {
			get {
				// "()Z" names a no-argument method returning a Java boolean.
				if (id_isExpired == IntPtr.Zero)
					id_isExpired = JNIEnv.GetMethodID (class_ref, "isExpired", "()Z");
				return JNIEnv.CallBooleanMethod  (Handle, id_isExpired);
			}
		}


		static Delegate cb_getRewardCredits;
		static Delegate GetGetRewardCreditsHandler ()
		{
			if (cb_getRewardCredits == null)
				cb_getRewardCredits = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRewardCredits);
			return cb_getRewardCredits;
		}

		static IntPtr n_GetRewardCredits (IntPtr jnienv, IntPtr native__this)
		{
			IExchangeRateModel __this = global::Java.Lang.Object.GetObject<IExchangeRateModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed sub-model is returned to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.RewardCredits);
		}

		IntPtr id_getRewardCredits;
		public unsafe IBonusMultiplierModel RewardCredits {
			get {
				if (id_getRewardCredits == IntPtr.Zero)
					id_getRewardCredits = JNIEnv.GetMethodID (class_ref, "getRewardCredits", "()Lcom/galsazo/one/reward/models/IBonusMultiplierModel;");
				// The returned local reference is taken over by the wrapper that GetObject
				// produces, typed as IBonusMultiplierModel.
				return global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IBonusMultiplierModel> (JNIEnv.CallObjectMethod  (Handle, id_getRewardCredits), JniHandleOwnership.TransferLocalRef);
			}
		}


		static Delegate cb_getStatusPoints;
		static Delegate GetGetStatusPointsHandler ()
		{
			if (cb_getStatusPoints == null)
				cb_getStatusPoints = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStatusPoints);
			return cb_getStatusPoints;
		}

		static IntPtr n_GetStatusPoints (IntPtr jnienv, IntPtr native__this)
		{
			IExchangeRateModel __this = global::Java.Lang.Object.GetObject<IExchangeRateModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.StatusPoints);
		}

		IntPtr id_getStatusPoints;
		public unsafe IBonusMultiplierModel StatusPoints {
			get {
				// Same return type as getRewardCredits but a different Java method, so it needs
				// its own method ID.
				if (id_getStatusPoints == IntPtr.Zero)
					id_getStatusPoints = JNIEnv.GetMethodID (class_ref, "getStatusPoints", "()Lcom/galsazo/one/reward/models/IBonusMultiplierModel;");
				return global::Java.Lang.Object.GetObject<Com.Galsazo.IxroLix.Models.IBonusMultiplierModel> (JNIEnv.CallObjectMethod  (Handle, id_getStatusPoints), JniHandleOwnership.TransferLocalRef);
			}
		}


		static Delegate cb_getRewardCreditsForAmount_F;
		static Delegate GetGetRewardCreditsForAmount_FHandler ()
		{
			if (cb_getRewardCreditsForAmount_F == null)
				cb_getRewardCreditsForAmount_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, int>) n_GetRewardCreditsForAmount_F);
			return cb_getRewardCreditsForAmount_F;
		}

		/// <summary>
		/// Entry for the single-argument overload; the float passes through unchanged and the int
		/// result goes straight back.
		/// </summary>
		static int n_GetRewardCreditsForAmount_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			IExchangeRateModel __this = global::Java.Lang.Object.GetObject<IExchangeRateModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetRewardCreditsForAmount (p0);
		}

		IntPtr id_getRewardCreditsForAmount_F;
		public unsafe int GetRewardCreditsForAmount (float p0)
		{
			// Resolves only the one-float overload; the two-argument overload below has its own
			// descriptor and its own cached ID.
			if (id_getRewardCreditsForAmount_F == IntPtr.Zero)
				id_getRewardCreditsForAmount_F = JNIEnv.GetMethodID (class_ref, "getRewardCreditsForAmount", "(F)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallIntMethod  (Handle, id_getRewardCreditsForAmount_F, __args);
		}


		static Delegate cb_getRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_;
		static Delegate GetGetRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_Handler ()
		{
			if (cb_getRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_ == null)
				cb_getRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr, int>) n_GetRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_);
			return cb_getRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_;
		}

		/// <summary>
		/// Java keeps ownership of both object references, so each is wrapped with DoNotTransfer.
		/// </summary>
		static int n_GetRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_ (IntPtr jnienv, IntPtr native__this, float p0, IntPtr native_p1)
		{
			IExchangeRateModel __this = global::Java.Lang.Object.GetObject<IExchangeRateModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Galsazo.IxroLix.Models.BoolWrapper p1 = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.BoolWrapper> (native_p1, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetRewardCreditsForAmount (p0, p1);
			return __ret;
		}

		IntPtr id_getRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_;
		public unsafe int GetRewardCreditsForAmount (float p0, Com.Galsazo.IxroLix.Models.BoolWrapper p1)
		{
			// The field name includes the parameter signature, so the two
			// getRewardCreditsForAmount overloads never share a cached ID; only the descriptor
			// tells the overloads apart.
			if (id_getRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_ == IntPtr.Zero)
				id_getRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_ = JNIEnv.GetMethodID (class_ref, "getRewardCreditsForAmount", "(FLcom/galsazo/one/reward/models/BoolWrapper;)I");
			// Two argument slots, in the order the Java signature declares them: the float, then
			// the BoolWrapper.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// A null BoolWrapper is sent as a zero handle, which reaches Java as null.
			__args [1] = new JValue ((object) p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// Kept in a local before returning; the call's int result is passed back unchanged.
			int __ret = JNIEnv.CallIntMethod  (Handle, id_getRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_, __args);
			return __ret;
		}

		static Delegate cb_getStatusPointsForAmount_F;
		static Delegate GetGetStatusPointsForAmount_FHandler ()
		{
			if (cb_getStatusPointsForAmount_F == null)
				cb_getStatusPointsForAmount_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, int>) n_GetStatusPointsForAmount_F);
			return cb_getStatusPointsForAmount_F;
		}

		static int n_GetStatusPointsForAmount_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			IExchangeRateModel __this = global::Java.Lang.Object.GetObject<IExchangeRateModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the float amount to the managed implementation and returns its int
			// unchanged.
			return __this.GetStatusPointsForAmount (p0);
		}

		IntPtr id_getStatusPointsForAmount_F;
		public unsafe int GetStatusPointsForAmount (float p0)
		{
			if (id_getStatusPointsForAmount_F == IntPtr.Zero)
				id_getStatusPointsForAmount_F = JNIEnv.GetMethodID (class_ref, "getStatusPointsForAmount", "(F)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallIntMethod  (Handle, id_getStatusPointsForAmount_F, __args);
		}

	}
}
