/*
 * Callback contract for billing progress: init, fetching purchases, opening the store view, buying
 * and consuming each report completion or failure, and a purchase can also report cancellation.
 */
namespace InAppPurchases.GooglePlay
{
    public interface IGooglePlayPurchaseObserver
    {
        void OnInitStarted();
        void OnInitCompleted();
        void OnInitFailed();
        void OnGetPurchasesCompleted(string response, bool recovery);
        void OnGetPurchasesFailed(string message, bool recovery);
        void OnLaunchStoreViewCompleted(string response);
        void OnLaunchStoreViewFailed(string message);
        void OnPurchaseCompleted(string response);
        void OnPurchaseCanceled(string response);
        void OnPurchaseFailed(string response, string message);
        void OnPurchaseConsumed(bool recovery);
        void OnPurchaseConsumeFailed(string message, bool recovery);
    }
}
