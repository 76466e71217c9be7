/*
 * Lets managed code use a Java object that implements the Java interface named in Register, by
 * forwarding each property read over JNI to the matching Java getter. The constructor checks the
 * handle and keeps the object's runtime class as a global reference in class_ref. Each property
 * uses that reference to look up its Java method ID on its first read, then caches the ID. Dispose
 * releases the class reference. The static n_ methods handle the other direction, letting a
 * Java-side call reach a managed implementation through a delegate that is created once and
 * cached.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galsazo.IxroLix.Models {

	[Register ("com/galsazo/one/reward/models/IAppRewardsModel", DoNotGenerateAcw=true)]
	internal class IAppRewardsModelInvoker : global::Java.Lang.Object, IAppRewardsModel {

		/// <summary>
		/// Peer metadata shared by all instances; java_class_ref resolves the interface class from
		/// it, and Validate checks against that class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/galsazo/one/reward/models/IAppRewardsModel", typeof (IAppRewardsModelInvoker));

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
		/// Global reference to the wrapped object's concrete Java class, owned by this instance
		/// from construction until Dispose; method IDs are resolved against it.
		/// </summary>
		IntPtr class_ref;

		public static IAppRewardsModel GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IAppRewardsModel> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor takes the handle, so an object that does not
			// implement the interface is refused with InvalidCastException instead of being
			// wrapped.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.galsazo.one.reward.models.IAppRewardsModel"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after deletion means a second Dispose does not delete the same
			// global reference twice.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAppRewardsModelInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference; promoting it to a global one lets it
			// outlive the current JNI frame, and the local copy is then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getLevelUpStatusPoints;
		static Delegate GetGetLevelUpStatusPointsHandler ()
		{
			if (cb_getLevelUpStatusPoints == null)
				cb_getLevelUpStatusPoints = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetLevelUpStatusPoints);
			return cb_getLevelUpStatusPoints;
		}

		/// <summary>
		/// DoNotTransfer because the Java caller keeps ownership of native__this.
		/// </summary>
		static long n_GetLevelUpStatusPoints (IntPtr jnienv, IntPtr native__this)
		{
			IAppRewardsModel __this = global::Java.Lang.Object.GetObject<IAppRewardsModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LevelUpStatusPoints;
		}

		IntPtr id_getLevelUpStatusPoints;
		public unsafe long LevelUpStatusPoints {
			get {
				// "()J" is the JNI descriptor for a method with no arguments returning a Java
				// long; the ID is cached per instance after the first lookup.
				if (id_getLevelUpStatusPoints == IntPtr.Zero)
					id_getLevelUpStatusPoints = JNIEnv.GetMethodID (class_ref, "getLevelUpStatusPoints", "()J");
				return JNIEnv.CallLongMethod  (Handle, id_getLevelUpStatusPoints);
			}
		}

		static Delegate cb_getStatusPointsPerLevelUp;
		static Delegate GetGetStatusPointsPerLevelUpHandler ()
		{
			if (cb_getStatusPointsPerLevelUp == null)
				cb_getStatusPointsPerLevelUp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetStatusPointsPerLevelUp);
			return cb_getStatusPointsPerLevelUp;
		}

		static long n_GetStatusPointsPerLevelUp (IntPtr jnienv, IntPtr native__this)
		{
			IAppRewardsModel __this = global::Java.Lang.Object.GetObject<IAppRewardsModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StatusPointsPerLevelUp;
		}

		IntPtr id_getStatusPointsPerLevelUp;
		public unsafe long StatusPointsPerLevelUp {
			get {
				if (id_getStatusPointsPerLevelUp == IntPtr.Zero)
					id_getStatusPointsPerLevelUp = JNIEnv.GetMethodID (class_ref, "getStatusPointsPerLevelUp", "()J");
				return JNIEnv.CallLongMethod  (Handle, id_getStatusPointsPerLevelUp);
			}
		}
	}
}
