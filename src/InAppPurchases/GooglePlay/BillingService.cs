/*
 * Probes the store's billing support and passes purchase requests to a client obtained from one
 * owned BillingClientConnection. Initialize clears Capabilities, reports start to the observer,
 * awaits a client, then checks in-app and subscription support and sets one flag for each that is
 * supported. Each request method awaits the same connection's client and returns that client's
 * result unchanged. Dispose releases the connection once; later calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using InAppPurchases.GooglePlay.Adapters;
using InAppPurchases.GooglePlay.Extension;
using InAppPurchases.GooglePlay.Model;
using XLog;
using Logger = XLog.Logger;

namespace InAppPurchases.GooglePlay
{
    /// <summary>
    /// Reports what the store supports and passes each request through a live connection, waiting
    /// for it first.
    /// </summary>
    internal class BillingService : IDisposable
    {
        /// <summary>
        /// One static logger is shared by every instance of this class.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger("BillingService");

        /// <summary>
        /// Created in the constructor and owned here, so Dispose releases it.
        /// </summary>
        private readonly BillingClientConnection _billingClientConnection;
        private readonly IGooglePlayPurchaseObserver _purchaseObserver;
        private bool _disposed;

        public BillingService(Activity activity, IGooglePlayPurchaseObserver purchaseObserver)
        {
            _purchaseObserver = purchaseObserver;
            _billingClientConnection = new BillingClientConnection(activity);
        }

        /// <summary>
        /// Only Initialize writes this, so it keeps its default value until Initialize first runs.
        /// </summary>
        public BillingServiceCapabilities Capabilities { get; private set; }

        /// <summary>
        /// Never throws on a connection failure: it reports OnInitFailed and returns None.
        /// Capabilities are reset first, so a repeated call does not keep old flags.
        /// </summary>
        public async Task<BillingServiceCapabilities> Initialize()
        {
            Log.Debug("BillingService: initialization...");

            Capabilities = BillingServiceCapabilities.None;
            // The observer hears of the start before the connection attempt, so a failure is
            // always reported after a start.
            _purchaseObserver.OnInitStarted();

            BillingClientAdapter client;
            try
            {
                // Unlike the request methods, these awaits have no ConfigureAwait(false), so the
                // observer calls that follow resume on the captured context.
                client = await GetClient();
            }
            catch (Exception exception)
            {
                Log.Error("Failed to initialize BillingService connection. " + exception.Message, exception);
                _purchaseObserver.OnInitFailed();
                // The flags were cleared above, so this returns None.
                return Capabilities;
            }

            if (client.IsReadyAndInAppsSupported())
            {
                // Flags are combined with |=; for example, when both checks pass the result is
                // InApps | Subscriptions.
                Capabilities |= BillingServiceCapabilities.InApps;
            }
            else
            {
                Log.Error("Billing is not supported for type 'inapp'.");
            }

            // Checked apart from in-app support, so one can be present without the other.
            var type = "subscriptions";
            BillingResult response = client.IsFeatureSupported(type);

            if (response.IsOk())
            {
                Capabilities |= BillingServiceCapabilities.Subscriptions;
            }
            else
            {
                // An unsupported subscription feature is only a warning, while missing in-app
                // support above is logged as an error.
                Log.Warn($"Billing is not supported for feature {type}. Response code = {response.ResponseCode}, debug message = {response.DebugMessage}");
            }

            // Reached even when neither capability is present; callers must check the returned
            // flags, not rely on completion alone.
            _purchaseObserver.OnInitCompleted();
            return Capabilities;
        }

        public async Task<BillingResult> AcknowledgePurchase(string purchaseToken)
        {
            Log.Info("AcknowledgePurchase(" + purchaseToken + ")");
            // These pass-throughs let connection exceptions reach the caller unchanged.
            var client = await GetClient().ConfigureAwait(false);
            return await client.AcknowledgePurchase(purchaseToken).ConfigureAwait(false);
        }

        public async Task<ConsumeResult> ConsumePurchase(string purchaseToken)
        {
            Log.Info("ConsumePurchase(" + purchaseToken + ")");
            var client = await GetClient().ConfigureAwait(false);
            return await client.ConsumePurchase(purchaseToken).ConfigureAwait(false);
        }

        public async Task<BillingClientResult> QueryPurchases(ItemType type)
        {
            Log.Info($"QueryPurchases({type})");
            var client = await GetClient().ConfigureAwait(false);
            return await client.QueryPurchases(type).ConfigureAwait(false);
        }

        public async Task<QuerySkuDetailsResult> QuerySkuDetails(IList<string> skuList, ItemType type)
        {
            Log.Info($"QuerySkuDetails({type})");
            var client = await GetClient().ConfigureAwait(false);
            return await client.QuerySkuDetails(skuList, type).ConfigureAwait(false);
        }

        public async Task<BillingClientResult> LaunchBillingFlow(SkuDetails skuDetails)
        {
            Log.Info($"LaunchBillingFlow({skuDetails}) sku = {skuDetails.Sku}");
            var client = await GetClient().ConfigureAwait(false);
            return await client.LaunchBillingFlow(skuDetails).ConfigureAwait(false);
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            // The flag is set before the connection is disposed, so a repeated call returns early.
            _disposed = true;
            _billingClientConnection.Dispose();
        }

        private Task<BillingClientAdapter> GetClient()
        {
            return _billingClientConnection.GetClient();
        }
    }
}
