/*
 * Exposes a Java class and its nested Java enum to managed code through JNI. Each binding keeps
 * one static peer-members object that caches its Java class lookups. Each call finds the Java
 * method or field by its name and signature string, invokes it, and wraps the returned local
 * reference in a managed object. TransferLocalRef hands that reference to the wrapper, so most
 * calls need no explicit cleanup.
 */
using System;
using Java.Interop;
using Android.Runtime;
using Com.Telrania.Sdk.Mediation;

namespace Com.Telrania.Sdk.Mediation
{
    [Register("com/telrania/sdk/mediation/EventsSender", DoNotGenerateAcw = true)]
    public class EventsSender : global::Java.Lang.Object
    {
        /// <summary>
        /// The class name string must match the Java class exactly, because every member lookup in
        /// this class resolves through this object.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/telrania/sdk/mediation/EventsSender", typeof(EventsSender));

        /// <summary>
        /// Handle of the resolved Java class, taken from the same cached peer type as the members
        /// below.
        /// </summary>
        internal static new global::System.IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }
        /// <summary>
        /// Report this binding's Java class and managed type to the Java.Lang.Object base.
        /// </summary>
        protected override global::System.IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }


        /// <summary>
        /// The runtime calls this when it wraps an existing Java reference; transfer says whether
        /// this wrapper takes over ownership of the handle.
        /// </summary>
        protected EventsSender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Calls the static Java method e with no arguments. GetObject with TransferLocalRef takes
        /// the returned local reference, so the empty finally has nothing to release.
        /// </summary>
        [global::Android.Runtime.Register ("e", "()Lcom/telrania/sdk/mediation/EventsSender;", "")]
        public static unsafe global::Com.Telrania.Sdk.Mediation.EventsSender E ()
        {
            const string __id = "e.()Lcom/telrania/sdk/mediation/EventsSender;";
            try {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod (__id, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.EventsSender>(result.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Binding for the nested Java enum; the IKeep interface is also part of the Java type.
        /// </summary>
        [global::Android.Runtime.Register ("com/telrania/sdk/mediation/EventsSender$EventContext", DoNotGenerateAcw=true)]
        public sealed class EventContext : global::Java.Lang.Enum, global::Com.Telrania.Sdk.Common.Proguard.IKeep
        {

            /// <summary>
            /// Each get reads the Java static field again, using a "name.type signature" key, and
            /// wraps it. The constant is not cached on the managed side.
            /// </summary>
            [global::Android.Runtime.Register ("AD_NETWORK")]
            public static global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext AdNetwork {
                get {
                    return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext>(_members.StaticFields.GetObjectValue("AD_NETWORK.Lcom/telrania/sdk/mediation/EventsSender$EventContext;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("PLACEMENT")]
            public static global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext Placement {
                get {
                    return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext>(_members.StaticFields.GetObjectValue("PLACEMENT.Lcom/telrania/sdk/mediation/EventsSender$EventContext;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("SHARED_AD_UNIT")]
            public static global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext SharedAdUnit {
                get {
                    return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext>(_members.StaticFields.GetObjectValue("SHARED_AD_UNIT.Lcom/telrania/sdk/mediation/EventsSender$EventContext;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            internal new static IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }



            internal EventContext (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// The nested class has its own _members, which hides the outer field of the same name.
            /// The enum's constants and methods therefore resolve against the nested Java class.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telrania/sdk/mediation/EventsSender$EventContext", typeof (EventsSender.EventContext));

            /// <summary>
            /// Invoked through instance dispatch on this Java object. The returned Java string is
            /// converted to a managed string, and its local reference is released by the transfer
            /// flag.
            /// </summary>
            public unsafe string ShortId {
                [Register ("getShortId", "()Ljava/lang/String;", "")]
                get {
                    const string __id = "getShortId.()Ljava/lang/String;";
                    try {
                        JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                        return JNIEnv.GetString (result.Handle, JniHandleOwnership.TransferLocalRef);
                    } finally {
                    }
                }
            }

            [global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telrania/sdk/mediation/EventsSender$EventContext;", "")]
            public static unsafe global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext ValueOf (string p0)
            {
                const string __id = "valueOf.(Ljava/lang/String;)Lcom/telrania/sdk/mediation/EventsSender$EventContext;";
                // The Java string is created before the try block. The finally block then deletes
                // its local reference even when the invocation throws.
                IntPtr native_p0 = JNIEnv.NewString (p0);
                try {
                    // A one-slot argument buffer on the stack, matching the single String
                    // parameter in the signature.
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            /// <summary>
            /// Returns the Java enum's constants as a new array.
            /// </summary>
            [global::Android.Runtime.Register ("values", "()[Lcom/telrania/sdk/mediation/EventsSender$EventContext;", "")]
            public static unsafe global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext[] Values ()
            {
                const string __id = "values.()[Lcom/telrania/sdk/mediation/EventsSender$EventContext;";
                try {
                    // GetArray turns the returned Java array into a managed EventContext array and
                    // takes ownership of its local reference.
                    return (global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telrania.Sdk.Mediation.EventsSender.EventContext));
                } finally {
                }
            }

        }
    }
}
