/*
 * Reports AdWords purchase conversions on Android. Initialize reads the purchase label from
 * dynamic config and turns off the SDK's automated usage reporting for the conversion id.
 * ReportPurchase sends a conversion only when the base flag allows payment events, and install
 * reporting does nothing here.
 */
using Com.Google.Ads.Conversiontracking;
using Slots.Android.Google.GoogleAdWords;
using Slots.Common.Analytics;
using Slots.Common.API;
using Slots.Common.Config;
using Slots.Common.GoogleAdWords;
using Slots.Common.Social;
using Android.Content;
using Slots.Android.Google.Payments;
using Slots.Common.PaymentsV2;

namespace Slots.Android.Google.GoogleAdWords
{
    public class GoogleAdWords : BaseGoogleAdWords
    {
        readonly Context _context;
        private DynamicConfig _dynamicConfig;

        public GoogleAdWords(Context context, DynamicConfig dynamicConfig) : base(dynamicConfig)
        {
            _context = context;
            _dynamicConfig = dynamicConfig;
        }

        public override void Initialize()
        {
            base.Initialize();

            PurchaseConversationLabel = _dynamicConfig.GetValue<string>("other:adwords_payment_label");
            // This follows base.Initialize, so any base setup runs before ConversionId is used.
            AdWordsAutomatedUsageReporter.DisableAutomatedUsageReporting(_context, ConversionId);
        }

        public override void ReportInstall()
        {
        }

        public override void ReportPurchase(double cost)
        {
            if (IsNeedPaymentEvent)
            {
                // A cost of 12.5 becomes "12.50". Formatting uses the current culture, so the
                // decimal separator may be a comma.
                AdWordsConversionReporter.ReportWithConversionId(_context, ConversionId, PurchaseConversationLabel, string.Format("{0:0.00}", cost), true);
            }
        }
    }
}
