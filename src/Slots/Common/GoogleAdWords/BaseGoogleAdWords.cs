using Slots.Common.Config;

namespace Slots.Common.GoogleAdWords
{
    /// <summary>
    /// AdWords conversion tracking: the conversion id and whether purchases are reported come
    /// from the dynamic config when the service is initialized; platforms report through their SDK.
    /// </summary>
    public abstract class BaseGoogleAdWords
    {
        public const string ConversionIdKey = "other:adwords_conversion_id";
        public const string PaymentEventKey = "other:adwords_payment_event";

        private readonly DynamicConfig _dynamicConfig;

        protected BaseGoogleAdWords(DynamicConfig dynamicConfig)
        {
            _dynamicConfig = dynamicConfig;
        }

        protected string ConversionId { get; private set; }

        protected string PurchaseConversationLabel { get; set; }

        /// <summary>
        /// Purchases are reported only when the settings ask for it and name a conversion label.
        /// </summary>
        protected bool IsNeedPaymentEvent => _paymentEventEnabled && !string.IsNullOrEmpty(ConversionId) && !string.IsNullOrEmpty(PurchaseConversationLabel);

        private bool _paymentEventEnabled;

        public virtual void Initialize()
        {
            ConversionId = _dynamicConfig.GetValueSafe<string>(ConversionIdKey);
            _paymentEventEnabled = _dynamicConfig.GetValueSafe(PaymentEventKey, false);
        }

        public abstract void ReportInstall();

        public abstract void ReportPurchase(double cost);
    }
}
