/*
 * Managed peer for a Java class with two string getters, getAmount and getName, and a static
 * EMPTY_REWARD instance. Amount and Name call the Java getters virtually and copy the results into
 * managed strings. Each getter is also registered with a handler, so Java calls on a managed
 * subclass go through n_GetAmount or n_GetName to the managed override, which returns a new Java
 * string. Two constructors create the Java object, either with no arguments or with two strings.
 */
using Java.Interop;
using System;

using Android.Runtime;



namespace Com.Telrania.Sdk.Mediation
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telrania.sdk.mediation']/class[@name='Reward']"
	[Register ("com/telrania/sdk/mediation/Reward", DoNotGenerateAcw=true)]
	public class Reward : Java.Lang.Object
	{
		/// <summary>
		/// These fields cache the callback delegates built by GetGetAmountHandler and
		/// GetGetNameHandler.
		/// </summary>
		static Delegate cb_getAmount;
		static Delegate cb_getName;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.mediation']/class[@name='Reward']/field[@name='EMPTY_REWARD']"
		[Register ("EMPTY_REWARD")]
		public static Com.Telrania.Sdk.Mediation.Reward EmptyReward {
			get {
				// Reads the Java static field on every get and wraps the object it holds. Nothing
				// here stops callers from changing that shared instance if the Java class allows
				// it.
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.Reward> (_members.StaticFields.GetObjectValue ("EMPTY_REWARD.Lcom/telrania/sdk/mediation/Reward;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Reward (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/mediation/Reward", typeof (Reward));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telrania.sdk.mediation']/class[@name='Reward']/constructor[@name='Reward' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Reward () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the peer already has a Java object, so no second object is made.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telrania.sdk.mediation']/class[@name='Reward']/constructor[@name='Reward' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe Reward (string p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Both strings are copied to Java local references before the call, and the finally
			// block releases both whether construction succeeds or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Two stack slots hold the arguments in the order given by the signature: p0
				// first, then p1.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Allocates the Java object for the runtime type, binds the handle, and then runs
				// the two-string Java constructor in that order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate GetGetAmountHandler ()
		{
			if (cb_getAmount == null)
				cb_getAmount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAmount);
			return cb_getAmount;
		}

		/// <summary>
		/// Entry point for Java calls to getAmount on a managed subclass. It finds the peer without
		/// taking ownership of the receiver reference.
		/// </summary>
		static IntPtr n_GetAmount (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.Reward> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The new Java string is the value handed back to Java, so it is not deleted here.
			return JNIEnv.NewString (__this.Amount);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telrania.sdk.mediation']/class[@name='Reward']/method[@name='getAmount' and count(parameter)=0]"
		public virtual unsafe string Amount {
			[Register ("getAmount", "()Ljava/lang/String;", "GetGetAmountHandler")]
			get {
				const string __id = "getAmount.()Ljava/lang/String;";
				// Virtual dispatch lets a Java override of getAmount run. The result's local
				// reference is copied into a managed string and released.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetNameHandler ()
		{
			// Builds the getName callback wrapper once and reuses it on later requests.
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Mediation.Reward> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the managed Name, which may be overridden, and returns a new Java string that
			// Java receives as the method result.
			return JNIEnv.NewString (__this.Name);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telrania.sdk.mediation']/class[@name='Reward']/method[@name='getName' and count(parameter)=0]"
		public virtual unsafe string Name {
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				const string __id = "getName.()Ljava/lang/String;";
				// Same call shape as Amount: a virtual call with no arguments, then the result is
				// copied into a managed string and its local reference released.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
