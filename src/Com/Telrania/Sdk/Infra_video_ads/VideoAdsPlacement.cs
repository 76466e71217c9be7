/*
 * Managed peer for a Java data object with public fields activeInSec, jobId, reward, status and
 * type. Each property reads or writes the Java field over JNI on every access, so nothing is
 * cached in managed code. String values are copied in each direction, and reward is exposed as a
 * VideoAdsReward peer. The public constructor creates a new Java object, and the protected one
 * wraps an existing reference.
 */
using Android.Runtime;
using Com.Telrania.Sdk.Common.Proguard;
using Java.Interop;
using System;


namespace Com.Telrania.Sdk.Infra_video_ads
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsPlacement']"
	[Register ("com/telrania/sdk/infra_video_ads/VideoAdsPlacement", DoNotGenerateAcw=true)]
	public class VideoAdsPlacement : Java.Lang.Object, IKeep
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsPlacement']/field[@name='activeInSec']"
		[Register ("activeInSec")]
		public float ActiveInSec {
			get {
				// The id's F suffix is the JNI descriptor for a primitive float, so the read
				// returns the value itself, not a boxed object.
				return _members.InstanceFields.GetSingleValue ("activeInSec.F", this);
			}
			set {
				_members.InstanceFields.SetValue ("activeInSec.F", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsPlacement']/field[@name='jobId']"
		[Register ("jobId")]
		public string JobId {
			get {
				// Copies the Java string into a managed string and releases the local reference.
				// Later changes to the Java field are not reflected in the returned string.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("jobId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Makes a Java copy of value and stores it in the field. The finally block deletes
				// only the local reference, because the field keeps the string alive on the Java
				// side.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("jobId.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsPlacement']/field[@name='reward']"
		[Register ("reward")]
		public Com.Telrania.Sdk.Infra_video_ads.VideoAdsReward Reward {
			get {
				// Wraps the Java object held by the field. Two reads can return wrappers over the
				// same Java object, so changes made through one are visible through the other.
				return Java.Lang.Object.GetObject<Com.Telrania.Sdk.Infra_video_ads.VideoAdsReward> (_members.InstanceFields.GetObjectValue ("reward.Lcom/telrania/sdk/infra_video_ads/VideoAdsReward;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Takes a new local reference to value's Java object just for the store. Deleting
				// it afterwards leaves value and the field untouched.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("reward.Lcom/telrania/sdk/infra_video_ads/VideoAdsReward;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsPlacement']/field[@name='status']"
		[Register ("status")]
		public string Status {
			get {
				// Same read as JobId; the field name in the id string must match the Java field.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("status.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("status.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsPlacement']/field[@name='type']"
		[Register ("type")]
		public string Type {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("type.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Same store as JobId: copy, set, then release the temporary local reference.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("type.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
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

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected VideoAdsPlacement (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/infra_video_ads/VideoAdsPlacement", typeof (VideoAdsPlacement));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsPlacement']/constructor[@name='VideoAdsPlacement' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe VideoAdsPlacement () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a subclass path already bound a Java object, the constructor returns without
			// allocating a second one.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the runtime type and binds the handle before the Java
			// no-argument constructor runs in FinishCreateInstance.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
