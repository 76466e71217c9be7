/*
 * Wraps a Google Play BillingClient so that callers work with Tasks. Consume, acknowledge and
 * SKU-detail queries return the client's own async tasks. LaunchBillingFlow turns the
 * listener-based purchase callback into a Task by attaching a handler for each launch to the
 * shared PurchaseUpdatedListener and detaching it once a relevant result arrives. QueryPurchases
 * runs the client's synchronous query on a thread-pool thread and repackages its result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using InAppPurchases.GooglePlay.Extension;
using InAppPurchases.GooglePlay.Model;

namespace InAppPurchases.GooglePlay.Adapters
{
    internal class BillingClientAdapter
    {
        private readonly Activity _activity;
        private readonly BillingClient _billingClient;
        private readonly PurchaseUpdatedListener _purchaseUpdatedListener;

        public BillingClientAdapter(Activity activity, BillingClient billingClient,
            PurchaseUpdatedListener purchaseUpdatedListener)
        {
            _activity = activity;
            _billingClient = billingClient;
            _purchaseUpdatedListener = purchaseUpdatedListener;
        }

        public Task<ConsumeResult> ConsumePurchase(string purchaseToken)
        {
            var consumeParams = ConsumeParams.NewBuilder()
                .SetPurchaseToken(purchaseToken)
                .Build();

            return _billingClient.ConsumeAsync(consumeParams);
        }

        public Task<BillingResult> AcknowledgePurchase(string purchaseToken)
        {
            var acknowledgeParams = AcknowledgePurchaseParams.NewBuilder()
                .SetPurchaseToken(purchaseToken)
                .Build();

            return _billingClient.AcknowledgePurchaseAsync(acknowledgeParams);
        }

        public Task<QuerySkuDetailsResult> QuerySkuDetails(System.Collections.Generic.IList<string> skuList, ItemType type)
        {
            var querySkuDetailsParams = SkuDetailsParams.NewBuilder()
                .SetSkusList(skuList)
                .SetType(type.ToString())
                .Build();

            return _billingClient.QuerySkuDetailsAsync(querySkuDetailsParams);
        }

        public Task<BillingClientResult> LaunchBillingFlow(SkuDetails skuDetails)
        {
            var billingFlowParams = BillingFlowParams.NewBuilder()
                .SetSkuDetails(skuDetails)
                .Build();

            // The task is completed from the listener callback, not from the launch call, so it
            // stays pending until Play reports an update.
            var tcs = new TaskCompletionSource<BillingClientResult>();

            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            Action<BillingClientResult> onPurchaseUpdated = null;
            onPurchaseUpdated = billingFlowResult =>
            {
                var launchedForPurchase = skuDetails.Sku;
                
                // Completes on a failed result or on an Ok result that lists the launched sku. For
                // example, launching sku "a" and then receiving an Ok update that lists only "b"
                // leaves the handler attached and the task pending.
                if(billingFlowResult.PurchaseList.Any(purchase => purchase.Sku == launchedForPurchase) || 
                   !billingFlowResult.BillingResult.IsOk())
                {
                    // we filter out unrelated result of purchase
                    _purchaseUpdatedListener.PurchaseUpdated -= onPurchaseUpdated;
                    tcs.TrySetResult(billingFlowResult);
                }
            };
            // The handler is attached before the flow starts, so it is already in place when the
            // flow reports.
            _purchaseUpdatedListener.PurchaseUpdated += onPurchaseUpdated;
            
            // The value returned by LaunchBillingFlow is not used; the outcome reaches the caller
            // only through the listener.
            _billingClient.LaunchBillingFlow(_activity, billingFlowParams);

            return tcs.Task;
        }
        
        /// <summary>
        /// Reports only the client's IsReady flag.
        /// </summary>
        public bool IsReadyAndInAppsSupported()
        {
            return _billingClient.IsReady;
        }
        
        public BillingResult IsFeatureSupported(string feature)
        {
            return _billingClient.IsFeatureSupported(feature);
        }

        public async Task<BillingClientResult> QueryPurchases(ItemType type)
        {
            // Task.Run keeps the blocking query off the caller's thread, and ConfigureAwait(false)
            // resumes without the captured context.
            var result = await Task.Run(() => _billingClient.QueryPurchases(type.ToString())).ConfigureAwait(false);
            return new BillingClientResult(result.BillingResult, result.PurchasesList);
        }
    }
}
