/*
 * Wraps a Java object that implements the IStatusModel interface so managed code can read its
 * status values through the IStatusModel properties. Construction first checks the handle's type.
 * It then pins the object's runtime class as a global reference, and each property getter uses
 * that reference to look up its Java method ID on first read, caching the ID per instance. Each
 * getter calls the Java method on the wrapped handle and converts the result: booleans, ints and
 * longs pass straight through, and strings are copied into .NET strings. The static n_ callbacks
 * work the other way, turning a call from Java into a read of the managed property, and the
 * Get...Handler methods build their delegates lazily. Dispose releases the pinned class reference
 * before the base object is released.
 */
using System;
using Android.Runtime;

namespace Com.Galsazo.IxroLix.Models {
	/// <summary>
	/// Binds the Java interface com/galsazo/one/reward/models/IStatusModel to an existing Java
	/// object. DoNotGenerateAcw stops a Java wrapper class from being generated, because the Java
	/// side already holds the implementation and this class only forwards calls to it.
	/// </summary>
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/IStatusModel", DoNotGenerateAcw=true)]
	internal class IStatusModelInvoker : Java.Lang.Object, global::Com.Galsazo.IxroLix.Models.IStatusModel {

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, set in the constructor and
		/// released in Dispose; IntPtr.Zero means none is held. Method IDs are resolved against
		/// this class rather than the interface, so each lookup uses the implementing type.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Handle of the interface class itself, read from _members; Validate tests incoming
		/// handles against it.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the shared static member table for this binding to the Java.Interop base class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the per-instance runtime class to the base class, so it follows class_ref and
		/// becomes IntPtr.Zero after Dispose.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the managed peer type registered in _members, which is IStatusModelInvoker.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Created once at type initialization and shared by every instance; both java_class_ref
		/// and JniPeerMembers read it, linking the JNI interface name to this managed type.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Java.Interop.JniPeerMembers ("com/galsazo/one/reward/models/IStatusModel", typeof (IStatusModelInvoker));

		/// <summary>
		/// Returns the managed wrapper for a Java handle through Java.Lang.Object.GetObject;
		/// transfer says whether the caller's reference is taken over or left with the caller.
		/// </summary>
		public static global::Com.Galsazo.IxroLix.Models.IStatusModel GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument of the constructor's base call, so a handle of the wrong type is
		/// rejected before the base object takes ownership of it; the message names the handle's
		/// actual Java class and the expected interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.galsazo.one.reward.models.IStatusModel"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference before the base disposes the object handle. Resetting
		/// the field to IntPtr.Zero makes a second Dispose skip the delete instead of freeing the
		/// same reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IStatusModelInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid in the current JNI
			// frame, so it is promoted to a global reference that lives as long as this wrapper,
			// and the local one is freed at once so it does not occupy the local reference table.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached callback delegate; it stays null until the handler below first builds it, and
		/// after that the same delegate is returned on every call.
		/// </summary>
		static Delegate cb_isTotalRewardsAccountAttached;
		/// <summary>
		/// Wraps n_IsTotalRewardsAccountAttached with JNINativeWrapper.CreateDelegate so that
		/// exceptions raised in managed code are handled at the JNI boundary.
		/// </summary>
		static Delegate GetIsTotalRewardsAccountAttachedHandler ()
		{
			if (cb_isTotalRewardsAccountAttached == null)
				cb_isTotalRewardsAccountAttached = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsTotalRewardsAccountAttached);
			return cb_isTotalRewardsAccountAttached;
		}

		/// <summary>
		/// Java-to-managed entry point. It resolves the managed object for native__this with
		/// DoNotTransfer, because that reference still belongs to the Java caller, and returns the
		/// property as the JNI boolean result.
		/// </summary>
		static bool n_IsTotalRewardsAccountAttached (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsTotalRewardsAccountAttached;
		}

		/// <summary>
		/// Per-instance cache of the Java method ID; IntPtr.Zero means it has not been looked up
		/// yet.
		/// </summary>
		IntPtr id_isTotalRewardsAccountAttached;
		public unsafe bool IsTotalRewardsAccountAttached {
			get {
				// Looked up on first read against class_ref with signature ()Z, a method with no
				// arguments that returns boolean; later reads reuse the cached ID.
				if (id_isTotalRewardsAccountAttached == IntPtr.Zero)
					id_isTotalRewardsAccountAttached = JNIEnv.GetMethodID (class_ref, "isTotalRewardsAccountAttached", "()Z");
				// Calls the Java method on every read, so the managed side never caches the value
				// itself.
				return JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_isTotalRewardsAccountAttached);
			}
		}

		/// <summary>
		/// Same lazy delegate cache, here for the isTrEnabled callback.
		/// </summary>
		static Delegate cb_isTrEnabled;
		static Delegate GetIsTrEnabledHandler ()
		{
			if (cb_isTrEnabled == null)
				cb_isTrEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsTrEnabled);
			return cb_isTrEnabled;
		}

		static bool n_IsTrEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsTrEnabled;
		}

		IntPtr id_isTrEnabled;
		public unsafe bool IsTrEnabled {
			get {
				// Resolves the Java method isTrEnabled, which is a separate method from
				// getTrEnabled, the one that TrEnabled reads further down.
				if (id_isTrEnabled == IntPtr.Zero)
					id_isTrEnabled = JNIEnv.GetMethodID (class_ref, "isTrEnabled", "()Z");
				return JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_isTrEnabled);
			}
		}

		/// <summary>
		/// Delegate cache for the getLastStatusChangeTime callback, whose result is a long.
		/// </summary>
		static Delegate cb_getLastStatusChangeTime;
		static Delegate GetGetLastStatusChangeTimeHandler ()
		{
			if (cb_getLastStatusChangeTime == null)
				cb_getLastStatusChangeTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetLastStatusChangeTime);
			return cb_getLastStatusChangeTime;
		}

		static long n_GetLastStatusChangeTime (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LastStatusChangeTime;
		}

		IntPtr id_getLastStatusChangeTime;
		public unsafe long LastStatusChangeTime {
			get {
				// Signature ()J marks a method that returns a 64-bit long, matched by
				// CallLongMethod; the raw Java long is returned with no unit conversion.
				if (id_getLastStatusChangeTime == IntPtr.Zero)
					id_getLastStatusChangeTime = JNIEnv.GetMethodID (class_ref, "getLastStatusChangeTime", "()J");
				return JNIEnv.CallLongMethod  (((global::Java.Lang.Object) this).Handle, id_getLastStatusChangeTime);
			}
		}

		/// <summary>
		/// Delegate cache for the getStatusExpiration callback.
		/// </summary>
		static Delegate cb_getStatusExpiration;
		static Delegate GetGetStatusExpirationHandler ()
		{
			if (cb_getStatusExpiration == null)
				cb_getStatusExpiration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetStatusExpiration);
			return cb_getStatusExpiration;
		}

		static long n_GetStatusExpiration (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StatusExpiration;
		}

		IntPtr id_getStatusExpiration;
		public unsafe long StatusExpiration {
			get {
				// Also a ()J method; the Java long passes through unchanged.
				if (id_getStatusExpiration == IntPtr.Zero)
					id_getStatusExpiration = JNIEnv.GetMethodID (class_ref, "getStatusExpiration", "()J");
				return JNIEnv.CallLongMethod  (((global::Java.Lang.Object) this).Handle, id_getStatusExpiration);
			}
		}

		/// <summary>
		/// Delegate cache for the getStatusId callback, typed to return int.
		/// </summary>
		static Delegate cb_getStatusId;
		static Delegate GetGetStatusIdHandler ()
		{
			if (cb_getStatusId == null)
				cb_getStatusId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetStatusId);
			return cb_getStatusId;
		}

		static int n_GetStatusId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StatusId;
		}

		IntPtr id_getStatusId;
		public unsafe int StatusId {
			get {
				if (id_getStatusId == IntPtr.Zero)
					id_getStatusId = JNIEnv.GetMethodID (class_ref, "getStatusId", "()I");
				return JNIEnv.CallIntMethod  (((global::Java.Lang.Object) this).Handle, id_getStatusId);
			}
		}

		static Delegate cb_getStatusIdPostExpiration;
		static Delegate GetGetStatusIdPostExpirationHandler ()
		{
			if (cb_getStatusIdPostExpiration == null)
				cb_getStatusIdPostExpiration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetStatusIdPostExpiration);
			return cb_getStatusIdPostExpiration;
		}

		/// <summary>
		/// Returns the managed StatusIdPostExpiration as the JNI int result for a call coming from
		/// Java.
		/// </summary>
		static int n_GetStatusIdPostExpiration (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StatusIdPostExpiration;
		}

		IntPtr id_getStatusIdPostExpiration;
		public unsafe int StatusIdPostExpiration {
			get {
				if (id_getStatusIdPostExpiration == IntPtr.Zero)
					id_getStatusIdPostExpiration = JNIEnv.GetMethodID (class_ref, "getStatusIdPostExpiration", "()I");
				return JNIEnv.CallIntMethod  (((global::Java.Lang.Object) this).Handle, id_getStatusIdPostExpiration);
			}
		}

		/// <summary>
		/// Delegate cache for the getStatusPoints callback.
		/// </summary>
		static Delegate cb_getStatusPoints;
		static Delegate GetGetStatusPointsHandler ()
		{
			if (cb_getStatusPoints == null)
				cb_getStatusPoints = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetStatusPoints);
			return cb_getStatusPoints;
		}

		static long n_GetStatusPoints (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StatusPoints;
		}

		IntPtr id_getStatusPoints;
		public unsafe long StatusPoints {
			get {
				// The point count is read as a ()J long, so it is 64-bit, unlike the int status
				// IDs.
				if (id_getStatusPoints == IntPtr.Zero)
					id_getStatusPoints = JNIEnv.GetMethodID (class_ref, "getStatusPoints", "()J");
				return JNIEnv.CallLongMethod  (((global::Java.Lang.Object) this).Handle, id_getStatusPoints);
			}
		}

		static Delegate cb_getStatusPointsExpiration;
		static Delegate GetGetStatusPointsExpirationHandler ()
		{
			// Built once and reused, like the other handlers.
			if (cb_getStatusPointsExpiration == null)
				cb_getStatusPointsExpiration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetStatusPointsExpiration);
			return cb_getStatusPointsExpiration;
		}

		static long n_GetStatusPointsExpiration (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StatusPointsExpiration;
		}

		IntPtr id_getStatusPointsExpiration;
		public unsafe long StatusPointsExpiration {
			get {
				// Resolved with ()J; the long is returned exactly as Java produced it.
				if (id_getStatusPointsExpiration == IntPtr.Zero)
					id_getStatusPointsExpiration = JNIEnv.GetMethodID (class_ref, "getStatusPointsExpiration", "()J");
				return JNIEnv.CallLongMethod  (((global::Java.Lang.Object) this).Handle, id_getStatusPointsExpiration);
			}
		}

		static Delegate cb_getStatusPointsInCurrentYear;
		static Delegate GetGetStatusPointsInCurrentYearHandler ()
		{
			if (cb_getStatusPointsInCurrentYear == null)
				cb_getStatusPointsInCurrentYear = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetStatusPointsInCurrentYear);
			return cb_getStatusPointsInCurrentYear;
		}

		static long n_GetStatusPointsInCurrentYear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the managed property for a call from Java and returns it as a JNI long.
			return __this.StatusPointsInCurrentYear;
		}

		IntPtr id_getStatusPointsInCurrentYear;
		public unsafe long StatusPointsInCurrentYear {
			get {
				// The lookup happens once per instance; later reads go straight to CallLongMethod.
				if (id_getStatusPointsInCurrentYear == IntPtr.Zero)
					id_getStatusPointsInCurrentYear = JNIEnv.GetMethodID (class_ref, "getStatusPointsInCurrentYear", "()J");
				return JNIEnv.CallLongMethod  (((global::Java.Lang.Object) this).Handle, id_getStatusPointsInCurrentYear);
			}
		}

		static Delegate cb_getStatusPointsUntilStatusUp;
		static Delegate GetGetStatusPointsUntilStatusUpHandler ()
		{
			if (cb_getStatusPointsUntilStatusUp == null)
				cb_getStatusPointsUntilStatusUp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetStatusPointsUntilStatusUp);
			return cb_getStatusPointsUntilStatusUp;
		}

		static long n_GetStatusPointsUntilStatusUp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StatusPointsUntilStatusUp;
		}

		IntPtr id_getStatusPointsUntilStatusUp;
		public unsafe long StatusPointsUntilStatusUp {
			get {
				// Also a ()J lookup, cached in its own field.
				if (id_getStatusPointsUntilStatusUp == IntPtr.Zero)
					id_getStatusPointsUntilStatusUp = JNIEnv.GetMethodID (class_ref, "getStatusPointsUntilStatusUp", "()J");
				return JNIEnv.CallLongMethod  (((global::Java.Lang.Object) this).Handle, id_getStatusPointsUntilStatusUp);
			}
		}

		static Delegate cb_getTrAccountId;
		static Delegate GetGetTrAccountIdHandler ()
		{
			if (cb_getTrAccountId == null)
				cb_getTrAccountId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTrAccountId);
			return cb_getTrAccountId;
		}

		/// <summary>
		/// A string result must reach Java as a Java string, so JNIEnv.NewString copies the managed
		/// value into a new Java string and its reference is returned to the caller.
		/// </summary>
		static IntPtr n_GetTrAccountId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TrAccountId);
		}

		IntPtr id_getTrAccountId;
		public unsafe string TrAccountId {
			get {
				if (id_getTrAccountId == IntPtr.Zero)
					id_getTrAccountId = JNIEnv.GetMethodID (class_ref, "getTrAccountId", "()Ljava/lang/String;");
				// CallObjectMethod returns a local reference to a java.lang.String. GetString
				// copies it into a .NET string, and TransferLocalRef frees that local reference so
				// repeated reads do not build up references.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getTrAccountId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getTrEnabled;
		static Delegate GetGetTrEnabledHandler ()
		{
			if (cb_getTrEnabled == null)
				cb_getTrEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetTrEnabled);
			return cb_getTrEnabled;
		}

		/// <summary>
		/// Callback for getTrEnabled, which is kept apart from the isTrEnabled callback above.
		/// </summary>
		static bool n_GetTrEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TrEnabled;
		}

		IntPtr id_getTrEnabled;
		public unsafe bool TrEnabled {
			get {
				// Resolves getTrEnabled with signature ()Z, which is not the same Java method that
				// IsTrEnabled calls.
				if (id_getTrEnabled == IntPtr.Zero)
					id_getTrEnabled = JNIEnv.GetMethodID (class_ref, "getTrEnabled", "()Z");
				return JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_getTrEnabled);
			}
		}

		static Delegate cb_getTrNumber;
		static Delegate GetGetTrNumberHandler ()
		{
			if (cb_getTrNumber == null)
				cb_getTrNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTrNumber);
			return cb_getTrNumber;
		}

		static IntPtr n_GetTrNumber (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IStatusModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IStatusModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string is copied into a new Java string for the caller, the same as for
			// TrAccountId.
			return JNIEnv.NewString (__this.TrNumber);
		}

		IntPtr id_getTrNumber;
		public unsafe string TrNumber {
			get {
				if (id_getTrNumber == IntPtr.Zero)
					id_getTrNumber = JNIEnv.GetMethodID (class_ref, "getTrNumber", "()Ljava/lang/String;");
				// The returned local reference is copied and then released through
				// TransferLocalRef.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getTrNumber), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
