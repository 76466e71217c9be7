/*
 * Wraps a Java object implementing the interface named in Register, so managed code can read a
 * float multiplier and a list of price-point models and ask price-based questions. Each member
 * forwards over JNI to the Java method of the same name. As with the sibling invokers, the
 * constructor validates the handle and holds a global reference to the object's runtime class.
 * Each member resolves its method ID against that class on first use and then caches it. The n_
 * methods run the reverse direction: primitive results pass through unchanged, while the list and
 * the boxed float are returned as new local references.
 */
using System.Collections.Generic;

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galsazo.IxroLix.Models {

	[Register ("com/galsazo/one/reward/models/IBonusMultiplierModel", DoNotGenerateAcw=true)]
	internal class IBonusMultiplierModelInvoker : global::Java.Lang.Object, IBonusMultiplierModel {

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/galsazo/one/reward/models/IBonusMultiplierModel", typeof (IBonusMultiplierModelInvoker));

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
		/// Global reference to the concrete Java class of the wrapped object; created in the
		/// constructor, released in Dispose.
		/// </summary>
		IntPtr class_ref;

		public static IBonusMultiplierModel GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IBonusMultiplierModel> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException, naming both types, when the Java object does not
			// implement the interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.galsazo.one.reward.models.IBonusMultiplierModel"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases the class reference before the base cleanup, then zeroes it so a repeated
			// Dispose is harmless.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IBonusMultiplierModelInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one so later method lookups can
			// still use it, then the local is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getBonusMultiplier;
		static Delegate GetGetBonusMultiplierHandler ()
		{
			if (cb_getBonusMultiplier == null)
				cb_getBonusMultiplier = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetBonusMultiplier);
			return cb_getBonusMultiplier;
		}

		static float n_GetBonusMultiplier (IntPtr jnienv, IntPtr native__this)
		{
			IBonusMultiplierModel __this = global::Java.Lang.Object.GetObject<IBonusMultiplierModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BonusMultiplier;
		}

		IntPtr id_getBonusMultiplier;
		public unsafe float BonusMultiplier {
			get {
				// "()F" names a no-argument method returning a Java float.
				if (id_getBonusMultiplier == IntPtr.Zero)
					id_getBonusMultiplier = JNIEnv.GetMethodID (class_ref, "getBonusMultiplier", "()F");
				return JNIEnv.CallFloatMethod  (Handle, id_getBonusMultiplier);
			}
		}


		static Delegate cb_getRates;
		static Delegate GetGetRatesHandler ()
		{
			if (cb_getRates == null)
				cb_getRates = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRates);
			return cb_getRates;
		}

		/// <summary>
		/// Converts the managed IList into a Java list and returns it as a local reference, which
		/// the JNI caller then owns.
		/// </summary>
		static IntPtr n_GetRates (IntPtr jnienv, IntPtr native__this)
		{
			IBonusMultiplierModel __this = global::Java.Lang.Object.GetObject<IBonusMultiplierModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<IPricePointModel>.ToLocalJniHandle (__this.Rates);
		}
		IntPtr id_getRates;
		public unsafe IList<IPricePointModel> Rates {
			get {
				// The Java method is declared to return java.util.ArrayList, so the descriptor
				// must name that class exactly for the lookup to match.
				if (id_getRates == IntPtr.Zero)
					id_getRates = JNIEnv.GetMethodID (class_ref, "getRates", "()Ljava/util/ArrayList;");
				// TransferLocalRef hands the returned local reference to the JavaList wrapper,
				// which then owns it; elements are exposed as IPricePointModel.
				return global::Android.Runtime.JavaList<global::Com.Galsazo.IxroLix.Models.IPricePointModel>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getRates), JniHandleOwnership.TransferLocalRef);
			}
		}


		static Delegate cb_getBaseRateForPrice_F;
		static Delegate GetGetBaseRateForPrice_FHandler ()
		{
			if (cb_getBaseRateForPrice_F == null)
				cb_getBaseRateForPrice_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_GetBaseRateForPrice_F);
			return cb_getBaseRateForPrice_F;
		}

		static IntPtr n_GetBaseRateForPrice_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			IBonusMultiplierModel __this = global::Java.Lang.Object.GetObject<IBonusMultiplierModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed Float result is handed back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.GetBaseRateForPrice (p0));
		}

		IntPtr id_getBaseRateForPrice_F;
		public unsafe Java.Lang.Float GetBaseRateForPrice (float p0)
		{
			if (id_getBaseRateForPrice_F == IntPtr.Zero)
				id_getBaseRateForPrice_F = JNIEnv.GetMethodID (class_ref, "getBaseRateForPrice", "(F)Ljava/lang/Float;");
			// The single float argument is packed into a stack-allocated JValue slot that lives
			// only for this call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<Java.Lang.Float> (JNIEnv.CallObjectMethod  (Handle, id_getBaseRateForPrice_F, __args), JniHandleOwnership.TransferLocalRef);
		}


		static Delegate cb_getValueForPrice_F;
		static Delegate GetGetValueForPrice_FHandler ()
		{
			if (cb_getValueForPrice_F == null)
				cb_getValueForPrice_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, int>) n_GetValueForPrice_F);
			return cb_getValueForPrice_F;
		}

		static int n_GetValueForPrice_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			IBonusMultiplierModel __this = global::Java.Lang.Object.GetObject<IBonusMultiplierModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the float from Java to the managed implementation and returns its int
			// unchanged.
			return __this.GetValueForPrice (p0);
		}

		IntPtr id_getValueForPrice_F;
		public unsafe int GetValueForPrice (float p0)
		{
			if (id_getValueForPrice_F == IntPtr.Zero)
				id_getValueForPrice_F = JNIEnv.GetMethodID (class_ref, "getValueForPrice", "(F)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallIntMethod  (Handle, id_getValueForPrice_F, __args);
		}

	}
}
