/*
 * Wraps a Java object that implements ITransactionEventModel so managed code can read one
 * transaction event's values. Five of the six properties are strings: each read copies a Java
 * string into a new .NET string and releases the Java local reference, and the matching n_
 * callbacks copy managed strings back into new Java strings. Timestamp is the one numeric value,
 * passed through as a raw Java long. The constructor's global class reference must stay valid
 * until Dispose, because every getter looks up its method ID against it.
 */
using System;
using Android.Runtime;

namespace Com.Galsazo.IxroLix.Models {
	/// <summary>
	/// Binds com/galsazo/one/reward/models/ITransactionEventModel to an existing Java object. It
	/// uses the same pattern as the status invoker: a type check on construction, a per-instance
	/// class reference and lazily cached method IDs.
	/// </summary>
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/ITransactionEventModel", DoNotGenerateAcw=true)]
	internal class ITransactionEventModelInvoker : Java.Lang.Object, global::Com.Galsazo.IxroLix.Models.ITransactionEventModel {

		/// <summary>
		/// Global reference to the wrapped object's runtime class; it is owned by this instance and
		/// released only in Dispose.
		/// </summary>
		IntPtr class_ref;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Shared static member table linking the interface name to this type, read by
		/// java_class_ref and JniPeerMembers.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Java.Interop.JniPeerMembers ("com/galsazo/one/reward/models/ITransactionEventModel", typeof (ITransactionEventModelInvoker));

		public static global::Com.Galsazo.IxroLix.Models.ITransactionEventModel GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.ITransactionEventModel> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor takes the handle, and throws InvalidCastException if
		/// the object does not implement the interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.galsazo.one.reward.models.ITransactionEventModel"));
			return handle;
		}

		/// <summary>
		/// Clears class_ref after deleting it, so a repeated Dispose does not delete it again.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITransactionEventModelInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one and then freed, so only the
			// global reference stays in use.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Lazily built callback delegate, reused after the first request.
		/// </summary>
		static Delegate cb_getAmount;
		static Delegate GetGetAmountHandler ()
		{
			if (cb_getAmount == null)
				cb_getAmount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAmount);
			return cb_getAmount;
		}

		/// <summary>
		/// Resolves the managed peer without taking ownership of native__this, then copies its
		/// Amount into a new Java string.
		/// </summary>
		static IntPtr n_GetAmount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.ITransactionEventModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.ITransactionEventModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Amount);
		}

		IntPtr id_getAmount;
		public unsafe string Amount {
			get {
				// Amount is read as a string via ()Ljava/lang/String;, so no numeric parsing
				// happens here.
				if (id_getAmount == IntPtr.Zero)
					id_getAmount = JNIEnv.GetMethodID (class_ref, "getAmount", "()Ljava/lang/String;");
				// The local string reference is released by GetString through TransferLocalRef.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getAmount), JniHandleOwnership.TransferLocalRef);
			}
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
			global::Com.Galsazo.IxroLix.Models.ITransactionEventModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.ITransactionEventModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Currency goes back to Java as a newly created Java string.
			return JNIEnv.NewString (__this.Currency);
		}

		IntPtr id_getCurrency;
		public unsafe string Currency {
			get {
				if (id_getCurrency == IntPtr.Zero)
					id_getCurrency = JNIEnv.GetMethodID (class_ref, "getCurrency", "()Ljava/lang/String;");
				// Lookup by name and signature against class_ref, done only on the first read.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCurrency), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getSource;
		static Delegate GetGetSourceHandler ()
		{
			if (cb_getSource == null)
				cb_getSource = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSource);
			return cb_getSource;
		}

		static IntPtr n_GetSource (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.ITransactionEventModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.ITransactionEventModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same string conversion as Amount, for Source.
			return JNIEnv.NewString (__this.Source);
		}

		IntPtr id_getSource;
		public unsafe string Source {
			get {
				if (id_getSource == IntPtr.Zero)
					id_getSource = JNIEnv.GetMethodID (class_ref, "getSource", "()Ljava/lang/String;");
				// Each read calls Java again and allocates a fresh .NET string.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getSource), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getSourceApp;
		static Delegate GetGetSourceAppHandler ()
		{
			if (cb_getSourceApp == null)
				cb_getSourceApp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSourceApp);
			return cb_getSourceApp;
		}

		static IntPtr n_GetSourceApp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.ITransactionEventModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.ITransactionEventModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// SourceApp is copied into a new Java string for the caller.
			return JNIEnv.NewString (__this.SourceApp);
		}

		IntPtr id_getSourceApp;
		public unsafe string SourceApp {
			get {
				if (id_getSourceApp == IntPtr.Zero)
					id_getSourceApp = JNIEnv.GetMethodID (class_ref, "getSourceApp", "()Ljava/lang/String;");
				// Resolved once per instance and cached in id_getSourceApp.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getSourceApp), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getTimestamp;
		static Delegate GetGetTimestampHandler ()
		{
			// The only callback here whose delegate returns long instead of a string handle.
			if (cb_getTimestamp == null)
				cb_getTimestamp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTimestamp);
			return cb_getTimestamp;
		}

		static long n_GetTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.ITransactionEventModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.ITransactionEventModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed Timestamp directly as the JNI long result, with no conversion.
			return __this.Timestamp;
		}

		IntPtr id_getTimestamp;
		public unsafe long Timestamp {
			get {
				// Signature ()J, so the value is read with CallLongMethod and no unit conversion
				// is applied.
				if (id_getTimestamp == IntPtr.Zero)
					id_getTimestamp = JNIEnv.GetMethodID (class_ref, "getTimestamp", "()J");
				return JNIEnv.CallLongMethod  (((global::Java.Lang.Object) this).Handle, id_getTimestamp);
			}
		}

		static Delegate cb_getTransactionId;
		static Delegate GetGetTransactionIdHandler ()
		{
			if (cb_getTransactionId == null)
				cb_getTransactionId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTransactionId);
			return cb_getTransactionId;
		}

		static IntPtr n_GetTransactionId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.ITransactionEventModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.ITransactionEventModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// TransactionId is copied into a new Java string for the caller.
			return JNIEnv.NewString (__this.TransactionId);
		}

		IntPtr id_getTransactionId;
		public unsafe string TransactionId {
			get {
				if (id_getTransactionId == IntPtr.Zero)
					id_getTransactionId = JNIEnv.GetMethodID (class_ref, "getTransactionId", "()Ljava/lang/String;");
				// Converts the returned java.lang.String and releases its local reference, as the
				// other string getters do.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getTransactionId), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
