/*
 * Managed peer for a Java class that exposes one parameterless void method, a. It has no public
 * constructor, so instances come from Java or from a managed subclass. A is virtual and registered
 * with GetAHandler, so Java calls to a on a managed subclass reach the managed override through
 * n_A.
 */
using Android.Runtime;
using Java.Interop;
using System;


namespace Com.Telrania.Sdk.Infra_video_ads
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsServiceAd']"
	[Register ("com/telrania/sdk/infra_video_ads/VideoAdsServiceAd", DoNotGenerateAcw=true)]
	public class VideoAdsServiceAd : Java.Lang.Object
	{
		/// <summary>
		/// Caches the callback delegate between GetAHandler calls.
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

		protected VideoAdsServiceAd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/infra_video_ads/VideoAdsServiceAd", typeof (VideoAdsServiceAd));

		/// <summary>
		/// Builds the native callback wrapper on the first request and returns the cached one after
		/// that.
		/// </summary>
		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_A);
			return cb_a;
		}

		static void n_A (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for the Java receiver without taking ownership, because the
			// reference belongs to the JNI call.
			var __this = Java.Lang.Object.GetObject<Com.Telrania.Sdk.Infra_video_ads.VideoAdsServiceAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.A ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsServiceAd']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()V", "GetAHandler")]
		public virtual unsafe void A ()
		{
			const string __id = "a.()V";
			try {
				// Virtual JNI dispatch runs a Java override of a, if there is one. There are no
				// arguments and no result.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

	}
}
