// Stands in for the Java side of the IxroLix (total rewards) SDK's widget, com.galsazo.one.reward.IxroLix, on a
// device with no rewards account and no reach to the rewards server: every fetch of the account's data ends in
// an IxroLixEvent.error, and no response data or exchange rate is ever held.
using Com.Galsazo.Events;
using Java.Interop;

namespace Com.Galsazo.IxroLix
{
    internal static class IxroLixJavaClass
    {
        public const string Name = "com/galsazo/one/reward/IxroLix";
        public const string EventName = "com/galsazo/one/reward/events/IxroLixEvent";
        private const string DispatchEvent = "(Lcom/galsazo/events/Event;)V";
        private const string ResponseDataField = "responseData.Lcom/galsazo/one/reward/models/IIxroLixResponseModel;";
        private const string ExchangeRateField = "exchangeRate.Lcom/galsazo/one/reward/models/IExchangeRateModel;";

        public static JavaClass Create()
        {
            var javaClass = new JavaClass(Name);
            javaClass.Methods["init.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V"] =
                (self, args) => FailFetch(self);
            javaClass.Methods["retrieveIxroLixData.()V"] = (self, args) => FailFetch(self);
            javaClass.Methods["openPopup.(Landroid/app/Activity;Ljava/lang/String;)V"] = (self, args) => FailFetch(self);
            javaClass.Methods["getIxroLixResponseData.()Lcom/galsazo/one/reward/models/IIxroLixResponseModel;"] = (self, args) => Field(self, ResponseDataField);
            javaClass.Methods["getExchangeRate.()Lcom/galsazo/one/reward/models/IExchangeRateModel;"] = (self, args) => Field(self, ExchangeRateField);
            // The widget's own listeners are those of its subclass's dispatchEvent: the binding adds no other.
            javaClass.Methods["dispatchEvent." + DispatchEvent] = (self, args) => null;
            return javaClass;
        }

        /// <summary>The Java class of the SDK's events: an Event whose constructors are Event's.</summary>
        public static JavaClass CreateEventClass() => new JavaClass(EventName, EventJavaClass.Name);

        private static object Field(JavaVmObject self, string field)
        {
            self.Fields.TryGetValue(field, out var value);
            return value;
        }

        /// <summary>The rewards server cannot be reached: the widget tells of an error, through its own dispatchEvent.</summary>
        private static object FailFetch(JavaVmObject self)
        {
            var error = JavaVm.Create(EventName);
            JavaVm.Construct(error, "(Ljava/lang/String;Ljava/lang/Object;)V", new object[] { JavaVm.Create("java/lang/String", "IxroLixEvent.error"), null });
            JavaVm.Invoke(self, "dispatchEvent", DispatchEvent, new object[] { error }, true);
            return null;
        }
    }
}
