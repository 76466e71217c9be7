/*
 * Managed peer for a Java object whose single public field, placements, is a java.util.List read
 * and written over JNI on every access. The getter wraps the Java list in a JavaList, so edits
 * made through the returned IList change the Java list itself. The setter turns the managed list
 * into a Java list handle before storing it. Elements are untyped; this class does not check them.
 */
using Android.Runtime;
using Com.Telrania.Sdk.Common.Proguard;
using Java.Interop;
using System;
using System.Collections;


namespace Com.Telrania.Sdk.Infra_video_ads
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsPlacements']"
	[Register ("com/telrania/sdk/infra_video_ads/VideoAdsPlacements", DoNotGenerateAcw=true)]
	public class VideoAdsPlacements : Java.Lang.Object, IKeep
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsPlacements']/field[@name='placements']"
		[Register ("placements")]
		public IList Placements {
			get {
				// Each get makes a new JavaList wrapper around the Java list that the field
				// currently holds.
				return JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue ("placements.Ljava/util/List;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A list that is not already Java-backed is copied into a new Java list, so later
				// changes to the managed original are not seen by the field.
				IntPtr native_value = JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("placements.Ljava/util/List;", this, new JniObjectReference (native_value));
				} finally {
					// Only the temporary local reference is released; the field keeps the list.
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

		protected VideoAdsPlacements (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/infra_video_ads/VideoAdsPlacements", typeof (VideoAdsPlacements));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telrania.sdk.infra_video_ads']/class[@name='VideoAdsPlacements']/constructor[@name='VideoAdsPlacements' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe VideoAdsPlacements () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the runtime type and binds it before the Java
			// constructor runs.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
