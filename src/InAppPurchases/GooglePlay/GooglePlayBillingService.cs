/*
 * Wraps a BillingService with purchase, acknowledge, consume and query operations, turns Google
 * Play response codes into exceptions, and reports each outcome to the purchase observer. Product
 * details are looked up in the Inventory cache first and fetched from the store only on a miss;
 * fetched details are stored back into the Inventory. PurchaseProduct chains this lookup into
 * launching the billing flow. GetPurchases and FindPurchase read owned purchases and do not throw
 * on a non-Ok response. Dispose passes through to the wrapped service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.BillingClient.Api;
using InAppPurchases.Android.Common;
using InAppPurchases.GooglePlay.Adapters;
using InAppPurchases.GooglePlay.Exceptions;
using InAppPurchases.GooglePlay.Model;
using XLog;
using Logger = XLog.Logger;

namespace InAppPurchases.GooglePlay
{
    using Purchase = global::Android.BillingClient.Api.Purchase;

    public class GooglePlayBillingService : IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("GooglePlayBillingService");

        private readonly IGooglePlayPurchaseObserver _purchaseObserver;
        private readonly BillingService _service;

        public GooglePlayBillingService(IActivity activity, IGooglePlayPurchaseObserver purchaseObserver)
        {
            Inventory = new Inventory();
            _purchaseObserver = purchaseObserver;
            _service = new BillingService(activity.Activity, purchaseObserver);
        }

        public BillingServiceCapabilities Capabilities => _service.Capabilities;

        public Inventory Inventory { get; }

        public async Task<BillingServiceCapabilities> Initialize()
        {
            return await _service.Initialize().ConfigureAwait(false);
        }

        /// <summary>
        ///     This is an asynchronous request to user; the returned task completes when
        ///     a result is returned.
        /// </summary>
        /// <returns>The purchase.</returns>
        /// <exception cref="BillingException"></exception>
        /// <exception cref="PurchaseCanceledException"></exception>
        /// <exception cref="PurchaseAlreadyOwnedException"></exception>
        /// <exception cref="PurchaseResponseException"></exception>
        public async Task<Purchase> PurchaseProduct(string sku, ItemType type, string developerPayload = null)
        {
            // Served from Inventory when cached, otherwise by one store query that also caches the
            // result. Null means the store returned no details for this SKU.
            var skuDetails = await GetSkuDetail(sku, type).ConfigureAwait(false);
            if (skuDetails == null)
            {
                throw new BillingException($"Can not find product '{sku}'");
            }

            BillingClientResult response;
            try
            {
                // Any failure while launching the flow, including a failed connection, is reported
                // to the observer as a launch failure rather than a purchase failure.
                response = await _service.LaunchBillingFlow(skuDetails).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _purchaseObserver.OnLaunchStoreViewFailed(e.ToString());
                throw new BillingException("Purchase request failed for sku '" + sku + "'", e);
            }

            // Checked before the general error check, so a user cancellation gets its own observer
            // call and its own exception type.
            if (response.IsUserCancelled())
            {
                _purchaseObserver.OnPurchaseCanceled(response.BillingResult.ToString());
                throw new PurchaseCanceledException("Purchase is cancelled by user.", response);
            }

            if (!response.IsOk())
            {
                _purchaseObserver.OnPurchaseFailed(response.BillingResult.DebugMessage,
                    $"Google Play returned an error response (status code: '{response.BillingResult.ResponseCode}').");

                // The observer has already been told of the failure at this point; only the
                // exception type differs for an item the user already owns.
                if (response.BillingResult.ResponseCode == BillingResponseCode.ItemAlreadyOwned)
                {
                    throw new PurchaseAlreadyOwnedException("Purchase already owned by user", response);
                }

                throw new PurchaseResponseException($"Purchase failed for sku '{sku}' with code '{response.BillingResult.ResponseCode}'",
                    response);
            }

            // Reported before the purchase list is checked, so the two checks below can still
            // throw after the observer has recorded a completion.
            _purchaseObserver.OnPurchaseCompleted(response.BillingResult.DebugMessage);

            var purchases = response.PurchaseList;
            if (purchases == null)
            {
                throw new BillingException("Purchases list is null");
            }

            // One SKU is bought per flow, so exactly one purchase is expected; zero purchases or
            // several are treated as an error.
            if (purchases.Count != 1)
            {
                throw new BillingException($"Purchase count == {purchases.Count} != 1");
            }

            return purchases[0];
        }

        public async Task<BillingResponseCode> AcknowledgePurchase(string purchaseToken)
        {
            if (string.IsNullOrEmpty(purchaseToken))
            {
                throw new BillingException("purchaseToken is null or empty string.");
            }

            // Only the response code is returned. A non-Ok code is handed to the caller, not
            // thrown.
            return (await _service.AcknowledgePurchase(purchaseToken).ConfigureAwait(false)).ResponseCode;
        }

        public async Task<BillingResponseCode> ConsumePurchase(string purchaseToken)
        {
            if (string.IsNullOrEmpty(purchaseToken))
            {
                throw new BillingException("purchaseToken is null or empty string.");
            }

            var consumeResult = await _service.ConsumePurchase(purchaseToken).ConfigureAwait(false);
            // A mismatch is only logged; the caller still receives the response code and decides
            // from it.
            if (consumeResult.PurchaseToken != purchaseToken)
            {
                Log.Warn("Something went wrong purchase token for consumed product does not match request " + purchaseToken + " != " +
                         consumeResult.PurchaseToken);
            }

            return consumeResult.BillingResult.ResponseCode;
        }

        /// <summary>
        ///     Find specific purchase details by product id.
        /// </summary>
        /// <returns>Purchase or null if not found.</returns>
        public async Task<Purchase> FindPurchase(string productId, ItemType type)
        {
            // Passes recovery as false, so the observer sees this as a normal query and not a
            // recovery.
            var purchases = await GetPurchases(type, false).ConfigureAwait(false);

            for (var i = 0; i < purchases.Count; i++)
            {
                // Returns the first purchase whose Sku equals productId under ordinal string
                // comparison. Returns null when none matches, including when the query failed and
                // the list is empty.
                if (purchases[i].Sku == productId)
                {
                    return purchases[i];
                }
            }

            return null;
        }

        /// <summary>
        ///     This is FAST method, so calling thread will not be blocked.
        /// </summary>
        /// <param name="type">
        ///     item type of purchase. Only: [Purchase, Subscription]
        /// </param>
        /// <returns>List of purchases for product type</returns>
        public async Task<IList<Purchase>> GetPurchases(ItemType type, bool recovery)
        {
            Log.Debug($"QueryPurchases with type = '{type}'.");
            var response = await _service.QueryPurchases(type).ConfigureAwait(false);
            // Success or failure is reported only to the observer; this method does not throw on a
            // non-Ok code.
            if (response.IsOk())
            {
                _purchaseObserver.OnGetPurchasesCompleted(response.BillingResult.DebugMessage, recovery);
            }
            else
            {
                _purchaseObserver.OnGetPurchasesFailed($"Could not query purchases type = {type}, responseCode = {response.BillingResult.ResponseCode}",
                    recovery);
            }

            // A failed query or a missing list both give an empty list, so the result alone can't
            // tell "no purchases" from "query failed".
            return response.PurchaseList ?? new List<Purchase>();
        }

        /// <summary>
        ///     SkuDetails for specified product.
        /// </summary>
        /// <returns>product or null if not found.</returns>
        public async Task<SkuDetails> GetSkuDetail(string productId, ItemType type)
        {
            var detail = Inventory.GetSkuDetails(productId, type);
            if (detail == null)
            {
                // A one-element array means the null and empty checks in GetSkuDetails never fire
                // on this path.
                var details = await GetAndCacheSkuDetails(new[] {productId}, type).ConfigureAwait(false);
                // Takes the first entry; an empty result leaves detail null.
                if (details.Count > 0)
                {
                    detail = details[0];
                }
            }

            return detail;
        }

        public void Dispose()
        {
            _service.Dispose();
        }

        /// <summary>
        ///     Get SkuDetails data for specified list of products.
        ///     This is an asynchronous request to the Play Store.
        /// </summary>
        /// <param name="skus">list of product ids.</param>
        /// <param name="type">
        ///     item type - product type or subscription.
        /// </param>
        /// <returns>List of SkuDetails objects.</returns>
        /// <exception cref="BillingException"></exception>
        private async Task<IList<SkuDetails>> GetSkuDetails(IList<string> skus, ItemType type)
        {
            if (skus == null)
            {
                throw new BillingException("SKUs list should not be null.");
            }

            if (skus.Count == 0)
            {
                throw new BillingException("SKUs list should not be empty.");
            }

            QuerySkuDetailsResult skuDetailsResult;

            try
            {
                // Any failure in the query, such as a failed connection, is wrapped in
                // BillingException with the original kept as the inner exception.
                skuDetailsResult = await _service.QuerySkuDetails(skus, type).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new BillingException("Request failed.", ex);
            }

            Log.Debug("Got skuDetailsResult = " + skuDetailsResult.Result.DebugMessage);
            // Only the result's debug message is logged. A null SkuDetails becomes an empty list,
            // which GetSkuDetail then turns into null.
            return skuDetailsResult.SkuDetails ?? new List<SkuDetails>();
        }

        /// <summary>
        ///     Get SkuDetails data for provided list of products.
        /// </summary>
        /// <param name="skus">list of product ids.</param>
        /// <param name="type">
        ///     item type - product type or subscription.
        ///     Only: [INAPP, SUBS]
        /// </param>
        /// <returns>List of SkuDetails objects.</returns>
        /// <exception cref="BillingException"></exception>
        private async Task<IList<SkuDetails>> GetAndCacheSkuDetails(IList<string> skus, ItemType type)
        {
            var skuDetails = await GetSkuDetails(skus, type).ConfigureAwait(false);

            foreach (var details in skuDetails)
            {
                // Each returned detail is stored under the requested item type, so GetSkuDetail
                // can find it there on later calls for that product and type.
                Inventory.SetSkuDetails(details, type);
            }

            return skuDetails;
        }
    }
}
