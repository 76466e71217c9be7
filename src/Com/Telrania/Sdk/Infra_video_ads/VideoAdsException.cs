/*
 * Managed peer of a Java exception class. C# can construct it from an int and a string and call
 * its int-returning method a. The constructor creates the Java object only if this peer has no
 * handle yet. A is virtual and registered with GetAHandler, so a Java call to a on a managed
 * subclass comes back through n_A to the managed override.
 */
using Android.Runtime;
using Java.Interop;
using System;


namespace Com.Telrania.Sdk.Infra_video_ads
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsException']"
	[Register ("com/telrania/sdk/infra_video_ads/VideoAdsException", DoNotGenerateAcw=true)]
	public class VideoAdsException : Java.Lang.Exception
	{
		/// <summary>
		/// Holds the callback delegate that GetAHandler builds once and then reuses.
		/// </summary>
		static Delegate cb_a;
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

		protected VideoAdsException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/infra_video_ads/VideoAdsException", typeof (VideoAdsException));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsException']/constructor[@name='VideoAdsException' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(ILjava/lang/String;)V", "")]
		public unsafe VideoAdsException (int p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the peer is already bound to a Java object, creating a second one would leave it
			// without a peer, so the constructor stops here.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The Java object is allocated for GetType(), so a managed subclass gets its own
				// Java class. The handle is bound before FinishCreateInstance runs the Java
				// constructor with both arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;)V", this, __args);
			} finally {
				// Only the string argument needs releasing; the int is passed by value.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_A);
			return cb_a;
		}

		/// <summary>
		/// Called from Java. It finds the existing peer for native__this with DoNotTransfer,
		/// because that reference belongs to the JNI call, and then dispatches to the virtual A.
		/// </summary>
		static int n_A (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Infra_video_ads.VideoAdsException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.A ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsException']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()I", "GetAHandler")]
		public virtual unsafe int A ()
		{
			const string __id = "a.()I";
			try {
				// Invokes Java a virtually, so an override in a Java subclass runs. It takes no
				// arguments.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			} finally {
			}
		}

	}
}
