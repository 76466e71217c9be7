// Stands in for the Java side of the Galsazo events library's com.galsazo.events.Event: its constructors keep
// the type, data and error code in the object's fields.
using Java.Interop;

namespace Com.Galsazo.Events
{
    internal static class EventJavaClass
    {
        public const string Name = "com/galsazo/events/Event";

        public static JavaClass Create()
        {
            var javaClass = new JavaClass(Name);
            javaClass.Methods["<init>.(Ljava/lang/String;Ljava/lang/Object;)V"] = (self, args) => Init(self, args[0], args[1], 0);
            javaClass.Methods["<init>.(Ljava/lang/String;Ljava/lang/Object;I)V"] = (self, args) => Init(self, args[0], args[1], args[2]);
            return javaClass;
        }

        private static object Init(JavaVmObject self, object type, object data, object errorCode)
        {
            self.Fields[Event.TypeField] = type;
            self.Fields[Event.DataField] = data;
            self.Fields[Event.ErrorCodeField] = errorCode;
            return null;
        }
    }
}
