/*
 * Wraps a Java placement state tracker so managed code can construct it, call its two a overloads,
 * and subclass it. Managed calls go through A, which marshals the arguments to JNI and invokes the
 * Java method virtually; when a managed subclass overrides A, Java calls come back through the
 * matching n_A method, which unmarshals the arguments and calls the override. Each overload keeps
 * its callback delegate in a static field, made on first request and shared by all instances. The
 * nested State enum supplies the constants passed in and returned.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telrania.Sdk.Providers.Common {

	[Register ("com/telrania/sdk/providers/common/PlacementStateTracker", DoNotGenerateAcw=true)]
	public class PlacementStateTracker : global::Java.Lang.Object {
		/// <summary>
		/// Shared by every instance; holds the Java class handle and caches the method IDs that the
		/// "a.(...)" keys below resolve to.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/providers/common/PlacementStateTracker", typeof (global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, such as one handed to managed code by Java;
		/// protected so managed subclasses can chain to it.
		/// </summary>
		protected PlacementStateTracker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe PlacementStateTracker () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, as when Java created it and
			// the runtime built this managed peer for it, so no second Java object is made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a managed subclass get an instance of its own Java class; the
			// handle is bound with SetHandle before FinishCreateInstance runs the Java ()V
			// constructor, so the managed peer is already attached during that constructor.
			global::Java.Interop.JniObjectReference r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			((global::Java.Lang.Object) this).SetHandle (r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

#pragma warning disable 0169
		static Delegate cb_a_Ljava_lang_String_Lcom_telrania_sdk_providers_common_PlacementStateTracker_State_;
#pragma warning restore 0169

		/// <summary>
		/// Named in the Register attribute on the void A, so the runtime calls it when a managed
		/// subclass overrides that method; the delegate, whose shape matches n_A's four pointer
		/// parameters and void return, is created on the first request and reused after.
		/// </summary>
		static Delegate GetA_Ljava_lang_String_Lcom_telrania_sdk_providers_common_PlacementStateTracker_State_Handler ()
		{
			if (cb_a_Ljava_lang_String_Lcom_telrania_sdk_providers_common_PlacementStateTracker_State_ == null)
				cb_a_Ljava_lang_String_Lcom_telrania_sdk_providers_common_PlacementStateTracker_State_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_A_Ljava_lang_String_Lcom_telrania_sdk_providers_common_PlacementStateTracker_State_);
			return cb_a_Ljava_lang_String_Lcom_telrania_sdk_providers_common_PlacementStateTracker_State_;
		}

		/// <summary>
		/// Java enters a managed override here: every reference uses DoNotTransfer because the JNI
		/// caller owns those local references, and a null Java State arrives as a null p1.
		/// </summary>
		static void n_A_Ljava_lang_String_Lcom_telrania_sdk_providers_common_PlacementStateTracker_State_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker __this = global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State? p1 = global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Going through the virtual A means the subclass override runs rather than the base
			// body, which would call back into Java.
			__this.A (p0, p1);
		}

		[global::Android.Runtime.Register ("a", "(Ljava/lang/String;Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;)V", "GetA_Ljava_lang_String_Lcom_telrania_sdk_providers_common_PlacementStateTracker_State_Handler")]
		public virtual unsafe void A (string? p0, global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State? p1)
		{
			// Calls the Java a(String, State) virtually; a null p1 goes across as a zero handle,
			// which Java receives as null, and the string's local reference is deleted in the
			// finally block even if Java throws.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((object) p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/lang/String;Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Cached callback delegate for the array overload, filled on the first request in the
		/// handler below.
		/// </summary>
		static Delegate cb_a_Ljava_lang_String_JarrayLcom_telrania_sdk_providers_common_PlacementStateTracker_State_;
#pragma warning restore 0169

		static Delegate GetA_Ljava_lang_String_JarrayLcom_telrania_sdk_providers_common_PlacementStateTracker_State_Handler ()
		{
			if (cb_a_Ljava_lang_String_JarrayLcom_telrania_sdk_providers_common_PlacementStateTracker_State_ == null)
				cb_a_Ljava_lang_String_JarrayLcom_telrania_sdk_providers_common_PlacementStateTracker_State_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJL_L) n_A_Ljava_lang_String_JarrayLcom_telrania_sdk_providers_common_PlacementStateTracker_State_);
			return cb_a_Ljava_lang_String_JarrayLcom_telrania_sdk_providers_common_PlacementStateTracker_State_;
		}

		static IntPtr n_A_Ljava_lang_String_JarrayLcom_telrania_sdk_providers_common_PlacementStateTracker_State_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, IntPtr native_p2)
		{
			global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker __this = global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java array is copied into a new managed array, so the override works on a copy
			// rather than on the Java array itself.
			global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State[]? p2 = (global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State[]?) global::Android.Runtime.JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State));
			// The result becomes a new local reference owned by the Java caller, with null
			// becoming a zero handle; it is taken before the array is copied back.
			IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.A (p0, p1, p2));
			// Writes the override's element changes back into the Java array so the Java caller
			// sees them, e.g. if the override stores Ready in p2[0] the Java array's slot 0 then
			// holds READY; skipped when Java passed no array.
			if (p2 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p2, native_p2);
			return __ret;
		}

		/// <summary>
		/// params lets callers pass states inline, e.g. A(id, 5, s1, s2) builds a two-element Java
		/// array from s1 and s2; p1 goes across as a Java long.
		/// </summary>
		[global::Android.Runtime.Register ("a", "(Ljava/lang/String;J[Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;)Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;", "GetA_Ljava_lang_String_JarrayLcom_telrania_sdk_providers_common_PlacementStateTracker_State_Handler")]
		public virtual unsafe global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State? A (string? p0, long p1, params global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State[]? p2)
		{
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewArray (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("a.(Ljava/lang/String;J[Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;)Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				// Only a non-null p2 is copied back and deleted: the copy reads the Java array, so
				// it must come before the delete, and it leaves p2 holding any constants the Java
				// method stored in its slots.
				if (p2 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p2, p2);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				}
			}
		}

		/// <summary>
		/// Nested Java enum, named with $ in its JNI form; the two a overloads take and return its
		/// constants.
		/// </summary>
		[global::Android.Runtime.Register ("com/telrania/sdk/providers/common/PlacementStateTracker$State", DoNotGenerateAcw=true)]
		public sealed class State : global::Java.Lang.Enum {

			/// <summary>
			/// Its own _members table, separate from the outer class's, because it names the nested
			/// Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/providers/common/PlacementStateTracker$State", typeof (global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal State (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;", "")]
			public static unsafe global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State? ValueOf (string? p0)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Copies the Java values() array into a new managed array on every call and releases
			/// the Java reference afterwards.
			/// </summary>
			[global::Android.Runtime.Register ("values", "()[Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;", "")]
			public static unsafe global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State[] Values ()
			{
				var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;", null);
				return (global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State));
			}

			/// <summary>
			/// Each constant is re-read from its Java static field on every access; the
			/// null-forgiving operator relies on enum constants being set.
			/// </summary>
			[global::Android.Runtime.Register ("LOADING")]
			public static global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State Loading {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State> (_members.StaticFields.GetObjectValue ("LOADING.Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("NO_FILL")]
			public static global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State NoFill {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State> (_members.StaticFields.GetObjectValue ("NO_FILL.Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("READY")]
			public static global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State Ready {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Providers.Common.PlacementStateTracker.State> (_members.StaticFields.GetObjectValue ("READY.Lcom/telrania/sdk/providers/common/PlacementStateTracker$State;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
		}
	}
}
