// Stands in for the Galsazo events library's binding of com.galsazo.events.Event: a typed event with data and
// an error code, read from the Java object's fields (EventJavaClass is its Java side).
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galsazo.Events
{
    [Register("com/galsazo/events/Event", DoNotGenerateAcw = true)]
    public class Event : Java.Lang.Object
    {
        internal const string TypeField = "type.Ljava/lang/String;";
        internal const string DataField = "data.Ljava/lang/Object;";
        internal const string ErrorCodeField = "errorCode.I";

        private static readonly JniPeerMembers _members = new XAPeerMembers("com/galsazo/events/Event", typeof(Event));

        protected Event(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override JniPeerMembers JniPeerMembers => _members;

        public string Type => JNIEnv.GetString(_members.InstanceFields.GetObjectValue(TypeField, this).Handle, JniHandleOwnership.TransferLocalRef);

        public Java.Lang.Object Data => GetObject<Java.Lang.Object>(_members.InstanceFields.GetObjectValue(DataField, this).Handle, JniHandleOwnership.TransferLocalRef);

        public int ErrorCode => _members.InstanceFields.GetInt32Value(ErrorCodeField, this);
    }
}
