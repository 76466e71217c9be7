/*
 * Managed peer for a Java data object with three public fields: data, a java.util.Map; multiplier,
 * a boxed Float; and skuId, a primitive int. Each property goes to the Java field over JNI on
 * every access. Reading data wraps the live Java map, while writing converts the managed
 * dictionary into a Java map handle. The public constructor creates a new Java object, and the
 * protected one wraps an existing reference.
 */
using Android.Runtime;
using Com.Telrania.Sdk.Common.Proguard;
using Java.Interop;
using System;
using System.Collections;


namespace Com.Telrania.Sdk.Infra_video_ads
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsSkuUnit']"
	[Register ("com/telrania/sdk/infra_video_ads/VideoAdsSkuUnit", DoNotGenerateAcw=true)]
	public class VideoAdsSkuUnit : Java.Lang.Object, IKeep
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsSkuUnit']/field[@name='data']"
		[Register ("data")]
		public IDictionary Data {
			get {
				// The returned JavaDictionary wraps the Java map itself, so changes made through
				// it change the field's map.
				return JavaDictionary.FromJniHandle (_members.InstanceFields.GetObjectValue ("data.Ljava/util/Map;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A dictionary that is not Java-backed is copied into a new Java map, so later
				// edits to the managed original do not reach the field.
				IntPtr native_value = JavaDictionary.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("data.Ljava/util/Map;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsSkuUnit']/field[@name='multiplier']"
		[Register ("multiplier")]
		public Java.Lang.Float Multiplier {
			get {
				// The field is a boxed java.lang.Float, not a primitive, so it can hold null,
				// unlike a float field such as VideoAdsPlacement.activeInSec.
				return Java.Lang.Object.GetObject<Java.Lang.Float> (_members.InstanceFields.GetObjectValue ("multiplier.Ljava/lang/Float;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Takes a temporary local reference to value's Java Float for the store and
				// deletes it in finally; the field keeps its own reference.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("multiplier.Ljava/lang/Float;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsSkuUnit']/field[@name='skuId']"
		[Register ("skuId")]
		public int SkuId {
			get {
				return _members.InstanceFields.GetInt32Value ("skuId.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("skuId.I", this, value);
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

		protected VideoAdsSkuUnit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/infra_video_ads/VideoAdsSkuUnit", typeof (VideoAdsSkuUnit));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsSkuUnit']/constructor[@name='VideoAdsSkuUnit' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe VideoAdsSkuUnit () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already bound, so a second one is never
			// allocated.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the runtime type and binds it before the Java
			// no-argument constructor runs.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
