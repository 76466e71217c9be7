/*
 * Managed peer for a Java object holding one java.util.List field, skuUnits, accessed over JNI on
 * each get or set with no managed caching. Reading wraps the live Java list, and writing converts
 * the managed IList into a Java list handle first. Item types are not checked here; callers get
 * back whatever the list conversion produces.
 */
using Android.Runtime;
using Com.Telrania.Sdk.Common.Proguard;
using Java.Interop;
using System;
using System.Collections;


namespace Com.Telrania.Sdk.Infra_video_ads
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsReward']"
	[Register ("com/telrania/sdk/infra_video_ads/VideoAdsReward", DoNotGenerateAcw=true)]
	public class VideoAdsReward : Java.Lang.Object, IKeep
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsReward']/field[@name='skuUnits']"
		[Register ("skuUnits")]
		public IList SkuUnits {
			get {
				// The wrapper is a view of the Java list, so adding or removing through it changes
				// the field's list directly.
				return JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue ("skuUnits.Ljava/util/List;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A managed list that is not Java-backed is copied into a new Java list, so later
				// edits to that managed list do not reach the field.
				IntPtr native_value = JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("skuUnits.Ljava/util/List;", this, new JniObjectReference (native_value));
				} finally {
					// Releases only the temporary local reference; the Java field still refers to
					// the list.
					JNIEnv.DeleteLocalRef (native_value);
				}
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

		protected VideoAdsReward (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/infra_video_ads/VideoAdsReward", typeof (VideoAdsReward));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsReward']/constructor[@name='VideoAdsReward' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe VideoAdsReward () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the peer already has a Java object, so no second one is
			// allocated.
			if (Handle != IntPtr.Zero)
				return;

			// The Java object is created for GetType(), then bound with SetHandle, then
			// constructed by FinishCreateInstance, in that order.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
