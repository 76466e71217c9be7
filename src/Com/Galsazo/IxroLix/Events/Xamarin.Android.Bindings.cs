/*
 * Wraps a Java event object of class com/galsazo/one/reward/events/IxroLixEvent so .NET code can
 * create and use it through JNI. A single static _members descriptor resolves that Java class, and
 * the handle, peer-member and threshold properties all read from it. The constructors either adopt
 * an existing Java reference or build a new Java object. To build one, they convert the arguments
 * to JNI values, run the matching Java constructor and bind the resulting reference to this
 * managed peer. String constants name the event types.
 */
using System;

namespace Com.Galsazo.IxroLix.Events {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galsazo.one.reward.events']/class[@name='IxroLixEvent']"
	[global::Android.Runtime.Register ("com/galsazo/one/reward/events/IxroLixEvent", DoNotGenerateAcw=true)]
	public class IxroLixEvent : global::Com.Galsazo.Events.Event {

		/// <summary>
		/// Reads the Java class handle from the shared _members descriptor, so it is only valid
		/// once _members has been initialised.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this class's own descriptor makes member lookups target IxroLixEvent rather
		/// than the base Event class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from _members, so they always describe the
		/// same Java and managed pair.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts an existing Java reference; transfer decides whether this peer takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		protected IxroLixEvent (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{}

		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/galsazo/one/reward/events/IxroLixEvent", typeof (IxroLixEvent));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.galsazo.one.reward.events']/class[@name='IxroLixEvent']/constructor[@name='IxroLixEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/Object;)V", "")]
		public unsafe IxroLixEvent (string type, global::Java.Lang.Object data)
			: base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Handle can already be set when the Java side created this peer first; returning here
			// avoids making a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// Creates a local reference to a Java copy of type; the finally block deletes it
			// whether or not construction throws.
			IntPtr native_type = global::Android.Runtime.JNIEnv.NewString (type);
			try {
				// Two slots on the stack, in the same order as the (String, Object) constructor
				// signature.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_type);
				// A null data argument is passed to Java as a null reference (IntPtr.Zero).
				__args [1] = new global::Java.Interop.JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				// Passing GetType() rather than a fixed type lets a managed subclass be created as
				// its own Java peer.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/Object;)V", this.GetType (), __args);
				// The handle must be set before FinishCreateInstance, and TransferLocalRef hands
				// the new local reference over to this peer.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/Object;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_type);
			}
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='com.galsazo.one.reward.events']/class[@name='IxroLixEvent']/constructor[@name='IxroLixEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/Object;I)V", "")]
		public unsafe IxroLixEvent (string type, global::Java.Lang.Object data, int errorCode)
			: base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_type = global::Android.Runtime.JNIEnv.NewString (type);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_type);
				__args [1] = new global::Java.Interop.JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (errorCode);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/Object;I)V", this.GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/Object;I)V", this, __args);
			} finally {
				// Only the string reference is freed here; data's reference stays with its own
				// managed wrapper.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_type);
			}
		}


		// Metadata.xml XPath field reference: path="/api/package[@name='com.galsazo.one.reward.events']/class[@name='IxroLixEvent']/field[@name='ERROR']"
		[global::Android.Runtime.Register ("ERROR")]
		public const string Error = (string) "IxroLixEvent.error";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galsazo.one.reward.events']/class[@name='IxroLixEvent']/field[@name='RECEIVED']"
		[global::Android.Runtime.Register ("RECEIVED")]
		public const string Received = (string) "IxroLixEvent.received";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galsazo.one.reward.events']/class[@name='IxroLixEvent']/field[@name='STATUS_CHANGE']"
		[global::Android.Runtime.Register ("STATUS_CHANGE")]
		public const string StatusChange = (string) "IxroLixEvent.statusChange";
	}
}
