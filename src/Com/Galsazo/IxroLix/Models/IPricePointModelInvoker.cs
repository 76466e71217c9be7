/*
 * Lets managed code call a Java object that implements the price point interface through JNI, and
 * lets Java call back into managed implementations of it. The constructor checks the handle's
 * type, then holds the object's runtime class in a global reference. Each member looks up its JNI
 * method ID from that class on first use and keeps it in its own instance field. The static n_
 * methods are the Java-to-managed callbacks, and each Get...Handler wraps its callback in a
 * delegate once and caches it. Dispose releases the class reference before base disposal.
 */
using System;
using Android.Runtime;

namespace Com.Galsazo.IxroLix.Models {
	[global::Android.Runtime.RegisterAttribute ("com/galsazo/one/reward/models/IPricePointModel", DoNotGenerateAcw=true)]
	internal class IPricePointModelInvoker : global::Java.Lang.Object, IPricePointModel {

		/// <summary>
		/// Binds the Java interface name to this invoker type. java_class_ref uses it for the type
		/// check in Validate, while ThresholdClass returns the per-instance class_ref.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Java.Interop.JniPeerMembers ("com/galsazo/one/reward/models/IPricePointModel", typeof (IPricePointModelInvoker));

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
		/// A global reference to the wrapped object's concrete runtime class, not to the interface.
		/// Every method ID lookup below goes through it, so it must stay valid until Dispose.
		/// </summary>
		IntPtr class_ref;

		public static new IPricePointModel GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPricePointModel> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Validate runs inside the base constructor call, so a handle of the wrong Java type
			// throws InvalidCastException before any wrapping happens.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.galsazo.one.reward.models.IPricePointModel"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing the field means a second Dispose skips DeleteGlobalRef rather than freeing
			// the same reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IPricePointModelInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid in the current JNI
			// frame. It is promoted to a global reference and the local one is freed right away.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getBaseRate;
#pragma warning disable 0169
		static Delegate GetGetBaseRateHandler ()
		{
			// The delegate is built only on the first request, and later calls reuse the cached
			// instance.
			if (cb_getBaseRate == null)
				cb_getBaseRate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetBaseRate);
			return cb_getBaseRate;
		}

		static float n_GetBaseRate (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the callback does not own native__this; the lookup
			// returns the existing managed peer without taking over the handle.
			global::Com.Galsazo.IxroLix.Models.IPricePointModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IPricePointModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BaseRate;
		}
#pragma warning restore 0169

		IntPtr id_getBaseRate;
		public float BaseRate {
			get {
				// A zero ID means the method has not been resolved yet. "()F" is the JNI signature
				// for no arguments returning float. LowerBound and UpperBound repeat this pattern.
				if (id_getBaseRate == IntPtr.Zero)
					id_getBaseRate = JNIEnv.GetMethodID (class_ref, "getBaseRate", "()F");
				return JNIEnv.CallFloatMethod (((global::Java.Lang.Object) this).Handle, id_getBaseRate);
			}
		}

		static Delegate cb_getLowerBound;
#pragma warning disable 0169
		static Delegate GetGetLowerBoundHandler ()
		{
			if (cb_getLowerBound == null)
				cb_getLowerBound = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetLowerBound);
			return cb_getLowerBound;
		}

		static float n_GetLowerBound (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IPricePointModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IPricePointModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LowerBound;
		}
#pragma warning restore 0169

		IntPtr id_getLowerBound;
		public float LowerBound {
			get {
				if (id_getLowerBound == IntPtr.Zero)
					id_getLowerBound = JNIEnv.GetMethodID (class_ref, "getLowerBound", "()F");
				return JNIEnv.CallFloatMethod (((global::Java.Lang.Object) this).Handle, id_getLowerBound);
			}
		}

		static Delegate cb_getUpperBound;
#pragma warning disable 0169
		static Delegate GetGetUpperBoundHandler ()
		{
			if (cb_getUpperBound == null)
				cb_getUpperBound = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetUpperBound);
			return cb_getUpperBound;
		}

		static float n_GetUpperBound (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galsazo.IxroLix.Models.IPricePointModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IPricePointModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.UpperBound;
		}
#pragma warning restore 0169

		IntPtr id_getUpperBound;
		public float UpperBound {
			get {
				if (id_getUpperBound == IntPtr.Zero)
					id_getUpperBound = JNIEnv.GetMethodID (class_ref, "getUpperBound", "()F");
				return JNIEnv.CallFloatMethod (((global::Java.Lang.Object) this).Handle, id_getUpperBound);
			}
		}

		static Delegate cb_isPriceInBound_F;
#pragma warning disable 0169
		static Delegate GetIsPriceInBound_FHandler ()
		{
			if (cb_isPriceInBound_F == null)
				cb_isPriceInBound_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, bool>) n_IsPriceInBound_F);
			return cb_isPriceInBound_F;
		}

		static bool n_IsPriceInBound_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Galsazo.IxroLix.Models.IPricePointModel __this = global::Java.Lang.Object.GetObject<global::Com.Galsazo.IxroLix.Models.IPricePointModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsPriceInBound (p0);
		}
#pragma warning restore 0169

		IntPtr id_isPriceInBound_F;
		public unsafe bool IsPriceInBound (float p0)
		{
			if (id_isPriceInBound_F == IntPtr.Zero)
				id_isPriceInBound_F = JNIEnv.GetMethodID (class_ref, "isPriceInBound", "(F)Z");
			// A single stack-allocated JValue carries the float argument, matching the "(F)Z"
			// signature of one float in and a boolean out.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_isPriceInBound_F, __args);
		}

	}
}
