/*
 * Gives managed code a typed wrapper for a Java exception class from the mediation package, so it
 * can be caught as AdInitException; all class lookups go through the shared _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telrania.Sdk.Mediation {

	/// <java-name>
	/// com/telrania/sdk/mediation/AdInitException
	/// </java-name>
	[global::Android.Runtime.Register ("com/telrania/sdk/mediation/AdInitException", DoNotGenerateAcw=true)]
	public class AdInitException : global::Java.Lang.Exception {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/mediation/AdInitException", typeof (global::Com.Telrania.Sdk.Mediation.AdInitException));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only wraps an existing Java exception reference; with no public constructor, managed
		/// code catches instances rather than creating them.
		/// </summary>
		protected AdInitException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
