/*
 * Receives Google Play billing callbacks and payment notifications through two observer
 * interfaces, and every method body is empty, so each event is accepted and ignored. The callbacks
 * cover initialization, the purchase query, the store view, purchase outcomes and consumption.
 * Store-level callbacks get raw response or message strings, and several also get a recovery flag.
 */
using InAppPurchases;
using InAppPurchases.GooglePlay;
using Slots.Common.PaymentsV2.NPS;

namespace BrivaRix.Android
{
    public class GooglePlayPurchaseObserver : IGooglePlayPurchaseObserver, IPaymentObserver<GooglePlayPurchase, PaymentExtra>
    {
        public void OnInitStarted()
        {
        }


        public void OnInitCompleted()
        {
        }


        public void OnInitFailed()
        {
        }


        public void OnGetPurchasesCompleted(string response, bool recovery)
        {
        }


        public void OnGetPurchasesFailed(string message, bool recovery)
        {
        }


        public void OnLaunchStoreViewCompleted(string response)
        {
        }


        public void OnLaunchStoreViewFailed(string message)
        {
        }


        public void OnPurchaseCompleted(string response)
        {
        }


        public void OnPurchaseCanceled(string response)
        {
        }


        public void OnPurchaseFailed(string response, string message)
        {
        }


        public void OnPurchaseConsumed(bool recovery)
        {
        }


        public void OnPurchaseConsumeFailed(string message, bool recovery)
        {
        }


        /// <summary>
        /// Unlike the string-based callbacks above, the last two methods receive the typed Payment
        /// object for the Google Play purchase and its PaymentExtra.
        /// </summary>
        public void OnPaymentInProcess(Payment<GooglePlayPurchase, PaymentExtra> payment)
        {
        }


        public void OnPaymentResult(Payment<GooglePlayPurchase, PaymentExtra> payment)
        {
        }
    }
}
