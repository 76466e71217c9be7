// Stands in for Android.BillingClient.Api.BillingClient: the app's connection to Google Play Billing, answered by
// the device's Play Store (PlayStore).
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Android.BillingClient.Api
{
    public class BillingClient : Java.Lang.Object
    {
        private readonly IPurchasesUpdatedListener _listener;

        private BillingClient(IPurchasesUpdatedListener listener)
        {
            _listener = listener;
        }

        public bool IsReady { get; private set; }

        public static Builder NewBuilder(Context context) => new Builder();

        public void StartConnection(IBillingClientStateListener listener)
        {
            // Ready at once, calling back with Ok on this thread; the real client binds to the
            // store service and calls back later.
            IsReady = true;
            listener.OnBillingSetupFinished(new BillingResult(BillingResponseCode.Ok));
        }

        public void EndConnection() => IsReady = false;

        private BillingResult Disconnected() => new BillingResult(BillingResponseCode.ServiceDisconnected, "Billing client is not ready.");

        /// <summary>In-app products and subscriptions are both sold.</summary>
        public BillingResult IsFeatureSupported(string feature) => IsReady ? new BillingResult(BillingResponseCode.Ok) : Disconnected();

        public Task<QuerySkuDetailsResult> QuerySkuDetailsAsync(SkuDetailsParams skuDetailsParams) =>
            Task.FromResult(IsReady
                ? new QuerySkuDetailsResult(new BillingResult(BillingResponseCode.Ok), PlayStore.Find(skuDetailsParams.SkusList, skuDetailsParams.SkuType))
                : new QuerySkuDetailsResult(Disconnected(), null));

        public PurchasesResult QueryPurchases(string skuType) =>
            IsReady ? new PurchasesResult(new BillingResult(BillingResponseCode.Ok), PlayStore.OwnedOf(skuType)) : new PurchasesResult(Disconnected(), null);

        /// <summary>Starts the store's purchase screen; its outcome goes to the purchases listener.</summary>
        public BillingResult LaunchBillingFlow(Activity activity, BillingFlowParams billingFlowParams)
        {
            if (!IsReady)
                return Disconnected();
            var outcome = PlayStore.RunFlow(billingFlowParams.SkuDetails);
            // The listener hears the outcome before this returns; the real flow reports only after
            // the user ends the purchase screen.
            _listener?.OnPurchasesUpdated(outcome.Item1, outcome.Item2);
            return new BillingResult(BillingResponseCode.Ok);
        }

        public Task<ConsumeResult> ConsumeAsync(ConsumeParams consumeParams) =>
            Task.FromResult(new ConsumeResult(IsReady ? new BillingResult(PlayStore.Consume(consumeParams.PurchaseToken)) : Disconnected(), consumeParams.PurchaseToken));

        public Task<BillingResult> AcknowledgePurchaseAsync(AcknowledgePurchaseParams acknowledgeParams) =>
            Task.FromResult(IsReady ? new BillingResult(PlayStore.Acknowledge(acknowledgeParams.PurchaseToken)) : Disconnected());

        public class Builder : Java.Lang.Object
        {
            private IPurchasesUpdatedListener _listener;

            public bool PendingPurchasesEnabled { get; private set; }

            public Builder SetListener(IPurchasesUpdatedListener listener)
            {
                _listener = listener;
                return this;
            }

            public Builder EnablePendingPurchases()
            {
                PendingPurchasesEnabled = true;
                return this;
            }

            /// <summary>
            /// Play Billing's build throws without a listener or without pending purchases enabled;
            /// this one builds anyway.
            /// </summary>
            public BillingClient Build() => new BillingClient(_listener);
        }
    }
}
