/*
 * Implements the generic purchase-service interface on top of GooglePlayBillingService. Each
 * operation first resolves the product's SKU type through ISkuTypeProvider, then calls the billing
 * service with the matching ItemType and maps Play purchase data into GooglePlayPurchase objects.
 * Initialize starts billing initialization once and shares that task among callers, and Purchase
 * checks the capability flags before launching a flow. Fulfill consumes in-app products and
 * acknowledges subscriptions, and it reports the outcome to IGooglePlayPurchaseObserver. Billing
 * exceptions raised during a purchase become status and error fields on the returned purchase.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.BillingClient.Api;
using InAppPurchases.GooglePlay.Exceptions;
using InAppPurchases.GooglePlay.Model;
using XLog;

namespace InAppPurchases.GooglePlay
{
    public class GooglePlayPurchaseService<TExtra> : IPurchaseService<GooglePlayPurchase, TExtra> where TExtra : class, new()
    {
        private readonly GooglePlayBillingService _billingService;
        private readonly IGooglePlayPurchaseObserver _purchaseObserver;
        private readonly ISkuTypeProvider _skuTypeProvider;
        
        private static readonly Logger Log = LogManager.Default.GetLogger("GooglePlayPurchaseService");

        public event Action<GooglePlayPurchase> PurchaseRestored = _ => { };
        public event Action<string> PurchaseRequested = _ => { };

        public GooglePlayPurchaseService(
            GooglePlayBillingService billingService,
            ISkuTypeProvider skuTypeProvider,
            IGooglePlayPurchaseObserver purchaseObserver)
        {
            _billingService = billingService;
            _skuTypeProvider = skuTypeProvider;
            _purchaseObserver = purchaseObserver;
        }

        /// <summary>
        /// Created at most once, by Initialize. A faulted task stays cached, so every later call
        /// awaits the same failure and returns false.
        /// </summary>
        private Task<BillingServiceCapabilities> _initializationTask;

        public PurchaseType PurchaseType => PurchaseType.Internal;
        public bool CanMakePayments => true;
        public bool AreSubscriptionsSupported => true;

        /// <summary>
        /// Uses double-checked locking: the outer null test avoids the lock after the first call,
        /// and the inner test stops two racing callers from both starting initialization.
        /// </summary>
        public async Task<bool> Initialize()
        {
            if (_initializationTask == null)
            {
                lock (this)
                {
                    if (_initializationTask == null)
                    {
                        _initializationTask = _billingService.Initialize();
                    }
                }
            }

            try
            {
                var result = await _initializationTask.ConfigureAwait(false);
                // Returns true only when the InApps flag is set; subscription support does not
                // affect the result.
                return result.HasFlag(BillingServiceCapabilities.InApps);
            }
            catch (Exception e)
            {
                Log.Error("Billing service initialization failed: ", e);
                return false;
            }
        }

        public async Task<GooglePlayPurchase> Purchase(string productName, TExtra extra)
        {
            var purchase = new GooglePlayPurchase {ProductName = productName};

            purchase.SkuType = await _skuTypeProvider.GetSkuType(productName).ConfigureAwait(false);

            // Maps the SKU type to the capability it needs. Any other type maps to None, and
            // HasFlag(None) is always true, so such products pass the check below.
            var requiredBillingCapabilities = purchase.SkuType switch
            {
                SkuType.InApp => BillingServiceCapabilities.InApps,
                SkuType.Subscription => BillingServiceCapabilities.Subscriptions,
                _ => BillingServiceCapabilities.None,
            };
            
            // When the capability is missing, a Failed purchase is returned without contacting
            // Play.
            if (!_billingService.Capabilities.HasFlag(requiredBillingCapabilities))
            {
                Log.Error($"Purchase product '{purchase.ProductName}' failed, billing '{requiredBillingCapabilities}' is unavailable.");
                
                purchase.Status = PurchaseStatus.Failed;
                purchase.Error = PurchaseError.StoreProductUnavailable;
                
                return purchase;
            }

            try
            {
                var details = await _billingService.PurchaseProduct(purchase.ProductName, purchase.SkuType.ToItemType()).ConfigureAwait(false);
                
                purchase.PurchaseOriginalJson = details.OriginalJson;
                purchase.PurchaseSignature = details.Signature;
                purchase.PurchaseToken = details.PurchaseToken;
                purchase.OrderId = details.OrderId;
                // Only a Purchased state counts as success. Pending and any other state become
                // Failed, and Pending additionally sets Error to Pending.
                purchase.Status = details.PurchaseState == PurchaseState.Purchased
                    ? PurchaseStatus.Purchased
                    : PurchaseStatus.Failed;

                if (details.PurchaseState == PurchaseState.Pending)
                {
                    purchase.Error = PurchaseError.Pending;
                    Log.Debug($"Purchase product '{purchase.ProductName}' is in pending state.");
                }

                // This is also logged for pending and failed states, because it marks only that
                // the flow returned.
                Log.Debug($"Purchase product '{purchase.ProductName}' completed.");
            }
            catch (PurchaseCanceledException e)
            {
                // The derived exception types are caught before PurchaseResponseException, and
                // that before BillingException, because C# rejects a catch clause that follows one
                // for its base type. A cancel sets only the status and leaves Error unset.
                Log.Debug($"Purchase product '{purchase.ProductName}' canceled.", e);
                purchase.Status = PurchaseStatus.Cancelled;
            }
            catch (PurchaseAlreadyOwnedException e)
            {
                Log.Error($"Purchase product '{purchase.ProductName}' failed, product is already owned.");
                purchase.Status = PurchaseStatus.Failed;
                purchase.Error = PurchaseError.ProductAlreadyOwned;
                purchase.ErrorDescription = e.Result.BillingResult.DebugMessage;
            }
            catch (PurchaseResponseException e)
            {
                Log.Error($"Purchase product '{purchase.ProductName}' failed with result {e.Result.BillingResult}.", e);
                purchase.Status = PurchaseStatus.Failed;
                purchase.Error = PurchaseError.StoreProblem;
                purchase.ErrorDescription = e.Result.BillingResult.DebugMessage;
            }
            catch (BillingException e)
            {
                Log.Error($"Purchase product '{purchase.ProductName}' failed.", e);
                purchase.Status = PurchaseStatus.Failed;
                purchase.Error = PurchaseError.StoreProblem;
                // Uses the full exception text, because a general BillingException carries no
                // BillingResult.
                purchase.ErrorDescription = e.ToString();
            }
            
            return purchase;
        }

        public async Task<bool> IsUnfulfilled(string productName)
        {
            if (productName == null) throw new ArgumentNullException(nameof(productName));

            var skuType = await _skuTypeProvider.GetSkuType(productName).ConfigureAwait(false);
            var purchase = await _billingService.FindPurchase(productName, skuType.ToItemType()).ConfigureAwait(false);
            
            // A purchase counts as unfulfilled only if Play still returns it and it is not
            // acknowledged; a missing purchase gives false.
            return purchase != null && !purchase.IsAcknowledged;
        }

        public async Task<bool> Fulfill(GooglePlayPurchase purchase, bool recovery)
        {
            var skuType = await _skuTypeProvider.GetSkuType(purchase.ProductName).ConfigureAwait(false);
            var type = skuType.ToItemType();
            
            string token;
            // A purchase built by Purchase carries its token. Purchases from GetPurchases have
            // none, so the token is looked up again through FindPurchase.
            if (!string.IsNullOrEmpty(purchase.PurchaseToken))
            {
                token = purchase.PurchaseToken;
            } 
            else
            {
                var googleProduct = await _billingService.FindPurchase(purchase.ProductName, type).ConfigureAwait(false);
                if (googleProduct == null)
                {
                    // A purchase that cannot be found is reported to the observer, whereas the
                    // status check below only logs and returns.
                    _purchaseObserver.OnPurchaseConsumeFailed("Purchase not found", recovery);
                    Log.Warn($"Fulfill product '{purchase.ProductName}' failed, purchase was not found.");
                    
                    return false;
                }

                token = googleProduct.PurchaseToken;
            }
            
            // This check runs after the token lookup, so a pending or failed purchase still costs
            // a FindPurchase call when it has no token.
            if (purchase.Status != PurchaseStatus.Purchased)
            {
                Log.Warn($"Fulfill product '{purchase.ProductName}' failed, purchase state is {purchase.Status}, and could not be acknowledged.");
                return false;
            }

            // In-app products are consumed, which in Play also makes them purchasable again;
            // subscriptions are only acknowledged.
            if (type == ItemType.inapp)
            {
                Log.Info($"Consuming {type} {purchase.ProductName}");
                var responseCode = await _billingService.ConsumePurchase(token).ConfigureAwait(false);
                return IsFullFillSuccessful(responseCode, recovery, purchase.ProductName);
            }
            
            if (type == ItemType.subs)
            {
                Log.Info($"Acknowledging {type} {purchase.ProductName}");
                var responseCode = await _billingService.AcknowledgePurchase(token).ConfigureAwait(false);
                return IsFullFillSuccessful(responseCode, recovery, purchase.ProductName);
            }

            // Reached for any ItemType other than inapp or subs; nothing is sent to Play and the
            // observer is not notified.
            Log.Warn($"Purchase name = {purchase.ProductName}, type = {type} was not fullfilled.");
            return false;
        }

        public Task<IList<GooglePlayPurchase>> GetPurchases(bool recovery)
        {
            // Returns in-app purchases only; subscriptions come from GetSubscriptions.
            return GetPurchases(ItemType.inapp, recovery);
        }

        public async Task<bool> IsAvailable(string productName)
        {
            // Stays None when only a SkuDetailException is thrown, so a failed lookup reports the
            // product as unavailable; other exceptions propagate.
            var skuType = SkuType.None;
            
            try
            {
                skuType = await _skuTypeProvider.GetSkuType(productName).ConfigureAwait(false);
            }
            catch (SkuDetailException e)
            {
                Log.Error($"Failed to check if product '{productName}' is available.", e);
            }

            return skuType != SkuType.None;
        }

        public Task<IList<GooglePlayPurchase>> GetSubscriptions()
        {
            return GetPurchases(ItemType.subs, recovery: false);
        }

        /// <summary>
        /// Pending purchases are not tracked: this throws, GetPendingPurchases is always empty, and
        /// CancelPendingPurchase does nothing.
        /// </summary>
        public Task<GooglePlayPurchase> ProcessPendingPurchase(string productName, TExtra extra)
        {
            throw new NotSupportedException("Processing of pending purchases is not supported");
        }

        public IEnumerable<string> GetPendingPurchases()
        {
            return Array.Empty<string>();
        }

        public void CancelPendingPurchase(string productName)
        {
        }

        /// <summary>
        /// An Ok code notifies the observer of a consumption. Any other code is reported as a
        /// failure whose message includes the code, and the result is false.
        /// </summary>
        private bool IsFullFillSuccessful(BillingResponseCode code, bool recovery, string productName)
        {
            if (code == BillingResponseCode.Ok)
            {
                _purchaseObserver.OnPurchaseConsumed(recovery);
                return true;
            }

            _purchaseObserver.OnPurchaseConsumeFailed($"Google Play returned an error response (status code: '{code}').", recovery);
            Log.Error($"Fulfill product '{productName}' failed, responseCode = {code}.");
            return false;
        }

        /// <summary>
        /// Converts Play purchases into GooglePlayPurchase objects. Status and Error follow the
        /// same rules as in Purchase, except that a non-pending purchase gets Error Unknown, even
        /// when it is Purchased. PurchaseToken is not copied. For example, a Pending purchase
        /// becomes Status Failed with Error Pending.
        /// </summary>
        private async Task<IList<GooglePlayPurchase>> GetPurchases(Model.ItemType type, bool recovery)
        {
            var purchases = await _billingService.GetPurchases(type, recovery).ConfigureAwait(false);

            // The array is returned directly as the IList result.
            var googlePlayPurchases = new GooglePlayPurchase[purchases.Count];

            for (var i = 0; i < purchases.Count; i++)
            {
                var purchase = purchases[i];
                googlePlayPurchases[i] = new GooglePlayPurchase
                {
                    ProductName = purchase.Sku,
                    PurchaseOriginalJson = purchase.OriginalJson,
                    PurchaseSignature = purchase.Signature,
                    OrderId = purchase.OrderId,
                    Status = purchase.PurchaseState == PurchaseState.Purchased 
                        ? PurchaseStatus.Purchased 
                        : PurchaseStatus.Failed,
                    Error = purchase.PurchaseState == PurchaseState.Pending
                        ? PurchaseError.Pending
                        : PurchaseError.Unknown,
                    SkuType = type.ToSkuType(),
                    AutoRenewableSubscription = purchase.IsAutoRenewing
                };
            }

            return googlePlayPurchases;
        }
    }
}
