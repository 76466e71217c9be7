/*
 * Runs a store purchase from request through verification and fulfillment, and recovers purchases
 * that were paid but never completed. Buy and BuyPending send a new payment through RunMainFlow:
 * check the product is not already unfulfilled, purchase, store locally, verify, fulfill, then
 * raise an event. Recover, RunRecovery and ForceSubscriptionRecovery instead match store purchases
 * against locally stored payments in GetPaymentsForRecovery and run each one through
 * RunRecoveryFlow. Every public flow first awaits the one cached Initialize task, and the payment
 * context is captured before each flow and released in a finally block. Storage calls go through
 * the Safe extensions, which log failures instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace InAppPurchases
{
    /// <summary>
    /// TPurchase is the store's purchase record and TExtra is caller data carried with each
    /// payment. The constructor attaches handlers to the purchase service's events and Dispose
    /// detaches them.
    /// </summary>
    public class PaymentService<TPurchase, TExtra> : IPaymentService<TExtra> where TPurchase : Purchase where TExtra : class, new()
    {

        private static readonly XLog.Logger Log = LogManager.Default.GetLogger("Payments");

        private readonly PaymentContext<TPurchase, TExtra> _paymentContext;

        #region constructor

        private readonly IPurchaseService<TPurchase, TExtra> _purchaseService;
        private readonly IPaymentFactory<TPurchase, TExtra> _paymentFactory;
        private readonly IPaymentStorage<TPurchase, TExtra> _paymentStorage;
        private readonly IPaymentVerifier<TPurchase, TExtra> _paymentVerifier;
        private readonly IPaymentObserver<TPurchase, TExtra> _paymentObserver;

        /// <summary>
        /// Each event starts with an empty delegate, so it can be raised without a null check. The
        /// RequestingRecovery argument is true when the main flow ends without a final verification
        /// result, and false when the store reports a restored purchase.
        /// </summary>
        public event RequestingRecoveryDelegate RequestingRecovery = delegate { };
        public event Action<IPayment<TExtra>> Purchased = delegate { };
        public event Action<IPayment<TExtra>> PurchaseFailed = delegate { };
        public event Action<IPayment<TExtra>> PurchaseRecoveryStarted = delegate { };
        public event Action<IPayment<TExtra>> PurchaseRecovered = delegate { };
        public event Action<IPayment<TExtra>> PurchaseRecoverFailed = delegate { };
        public event Action<string> PurchaseRequested = delegate { };

        public PaymentService(
            IPurchaseService<TPurchase, TExtra> purchaseService, 
            PaymentContext<TPurchase, TExtra> paymentContext, 
            IPaymentFactory<TPurchase, TExtra> paymentFactory,
            IPaymentStorage<TPurchase, TExtra> paymentStorage,
            IPaymentVerifier<TPurchase, TExtra> paymentVerifier,
            IPaymentObserver<TPurchase, TExtra> paymentObserver)
        {
            _paymentContext = paymentContext;
            _purchaseService = purchaseService;
            _paymentFactory = paymentFactory;
            _paymentStorage = paymentStorage;
            _paymentVerifier = paymentVerifier;
            _paymentObserver = paymentObserver;

            _purchaseService.PurchaseRestored += OnPurchaseRestored;
            _purchaseService.PurchaseRequested += OnPurchaseRequested;
        }

        #endregion

        #region Public

        public PurchaseType PurchaseType => _purchaseService.PurchaseType;

        public bool CanMakePayments => _purchaseService.CanMakePayments;

        public bool AreSubscriptionsSupported => _purchaseService.AreSubscriptionsSupported;

        private Task<bool> _initializeTask;
        public Task<bool> Initialize()
        {
            // The first call's task is cached and returned to every later caller, so a completed
            // task that returned false is handed back again rather than started anew.
            return _initializeTask = _initializeTask ?? _purchaseService.Initialize();
        }

        public Task<IPayment<TExtra>> Buy(string productName, TExtra extra)
        {
            return Buy(productName, extra, p => _purchaseService.Purchase(p.ProductName, p.Extra));
        }

        public Task<IPayment<TExtra>> BuyPending(string productName, TExtra extra)
        {
            return Buy(productName, extra, p => _purchaseService.ProcessPendingPurchase(p.ProductName, p.Extra));
        }

        public IEnumerable<string> GetPendingPurchases()
        {
            return _purchaseService.GetPendingPurchases();
        }

        /// <summary>
        /// The payment is created before initialization. A failed initialization is only logged,
        /// and the flow still runs. Outcomes are reported through the returned payment's Error,
        /// Warning and VerifyStatus fields and through the events.
        /// </summary>
        private async Task<IPayment<TExtra>> Buy(string productName, TExtra extra, Func<Payment<TPurchase, TExtra>, Task<TPurchase>> purchaseFunc)
        {
            var payment = _paymentFactory.Create(productName, extra);

            if (!await Initialize())
            {
                Log.Info("Initialization failed.");
                if (Debugger.IsAttached)
                    Debugger.Break();
            }

            // Releasing in finally keeps the context from staying captured when the flow throws.
            _paymentContext.CaptureMainFlow(payment);
            try
            {
                await RunMainFlow(payment, purchaseFunc);
            }
            finally
            {
                _paymentContext.ReleaseMainFlow();
            }
            
            return payment;
        }

        /// <summary>
        /// Reconciles the store's unfulfilled purchases with local storage, then recovers the first
        /// payment for productName. If no payment matches, a payment built with no purchase is
        /// returned, marked as recovery, and no flow runs.
        /// </summary>
        public async Task<IPayment<TExtra>> Recover(string productName, Func<IPayment<TExtra>, bool> condition)
        {
            if (!await Initialize())
            {
                Log.Info("Initialization failed.");
                if (Debugger.IsAttached)
                    Debugger.Break();
            }

            // Reconciling also has side effects on storage: verified subscriptions missing from
            // this list are removed, and unmatched purchases are added.
            var purchases = await _purchaseService.GetPurchases(true);
            Log.Info(string.Format("Found {0} unfulfilled purchases.", purchases.Count));

            var payments = GetPaymentsForRecovery(purchases)
                .Where(p => p.ProductName == productName);
            
            // A null condition takes the first payment for the product; otherwise it takes the
            // first payment the condition accepts.
            var payment = condition == null ? payments.FirstOrDefault() : payments.FirstOrDefault(p => condition(p));
            if (payment != null)
            {
                Log.Info("Found unfulfilled payment [ProductName = " + productName + "]");
                
                payment.IsRecovery = true;
                _paymentContext.CaptureRecoveryFlow(payment);
                try
                {
                    await RunRecoveryFlow(payment);
                }
                finally
                {
                    _paymentContext.ReleaseRecoveryFlow();
                }
            }
            else
            {
                Log.Error("Payment for recovery not found [ProductName = " + productName + "]");
                payment = _paymentFactory.Create(productName, default(TPurchase));
                payment.IsRecovery = true;
            }

            return payment;
        }

        /// <summary>
        /// Maps to four results: StoreNotInitialized when initialization fails, Yes or No from the
        /// store, and Failed when the store check throws.
        /// </summary>
        public async Task<ProductAvailabilityResult> IsAvailable(string productName)
        {
            ProductAvailabilityResult status;

            if (!await Initialize())
            {
                Log.Info("Initialization failed.");
                if (Debugger.IsAttached)
                    Debugger.Break();
            
                status = ProductAvailabilityResult.StoreNotInitialized;                
            }
            else
            {
                try
                {
                    status = await _purchaseService.IsAvailable(productName) ? ProductAvailabilityResult.Yes : ProductAvailabilityResult.No;
                }
                catch (Exception e)
                {
                    Log.Warn("Failed to check product[" + productName + "] availability", e);
                    status = ProductAvailabilityResult.Failed;
                }
            }

            Log.Info($"Product[{productName}] availability result[{status}]");
            return status;
        }

        public IEnumerable<TExtra> GetExtras(string productName)
        {
            // Reads local storage only, without initializing. GetAll runs at call time, but the
            // filter and projection run lazily as the result is enumerated.
            return _paymentStorage.GetAll()
                .Where(p => p.ProductName == productName)
                .Select(p => p.Extra);
        }

        /// <summary>
        /// Returns an empty list when initialization fails. Otherwise it reconciles against
        /// subscriptions only, so any stored verified subscription missing from the store's list is
        /// removed from storage as a side effect.
        /// </summary>
        public async Task<IReadOnlyList<IPayment<TExtra>>> GetSubscriptions()
        {
            if (!await Initialize())
            {
                Log.Info("Initialization failed.");
                if (Debugger.IsAttached)
                    Debugger.Break();    

                return new List<IPayment<TExtra>>();
            }

            var purchases = await _purchaseService.GetSubscriptions();
            return GetPaymentsForRecovery(purchases);
        }

        public Task<bool> RunRecovery(CancellationToken token)
        {
            // Reconciles against both unfulfilled purchases and subscriptions.
            return RunRecovery(token, GetPurchasesAndSubscriptions);
        }

        public Task<bool> ForceSubscriptionRecovery(CancellationToken token)
        {
            // Reconciles against subscriptions only. The per-payment flow is still called with
            // forceSubscription left false.
            return RunRecovery(token, GetSubscriptionsInternal);
        }

        public void Dispose()
        {            
            _purchaseService.PurchaseRestored -= OnPurchaseRestored;
            _purchaseService.PurchaseRequested -= OnPurchaseRequested;
        }

        #endregion

        #region Main flow

        private async Task RunMainFlow(Payment<TPurchase, TExtra> payment, Func<Payment<TPurchase, TExtra>, Task<TPurchase>> purchaseFunc)
        {
            // Sets Error when an earlier purchase of the same product is still unfulfilled, which
            // stops the flow before the store is asked to charge.
            await EnsureProductFulfilled(payment);
            if (payment.Error != PaymentError.None)
            {
                PurchaseFailed(payment);
                return;
            }

            await Purchase(payment, purchaseFunc);
            // Purchase is null here when purchaseFunc threw. A non-Purchased status covers
            // cancelled or failed store results.
            if (payment.Purchase == null || payment.Purchase.Status != PurchaseStatus.Purchased)
            {
                PurchaseFailed(payment);
                return;
            }

            // The observer is told about the payment only once it is paid. OnPaymentResult below
            // runs on all three verification branches, but not on the early returns above.
            _paymentObserver.OnPaymentInProcess(payment);
            await Verify(payment);
            if (payment.VerifyStatus == VerifyStatus.Verified)
            {
                await Fulfill(payment, false);
                Purchased(payment);
            } else if (payment.VerifyStatus == VerifyStatus.Unrecoverable)
            {
                // An unrecoverable payment is still fulfilled with the store, then reported as
                // failed.
                await Fulfill(payment, false);
                PurchaseFailed(payment);
            }
            else
            {
                // Any other status, such as NeedRetry, leaves the payment in storage, and
                // RequestingRecovery(true) asks the host to run recovery later.
                PurchaseFailed(payment);
                RequestingRecovery?.Invoke(true);
            }
            _paymentObserver.OnPaymentResult(payment);
        }

        /// <summary>
        /// Verified subscriptions are skipped unless forceSubscription is set, and so are purchases
        /// whose status is not Purchased. The remaining payments are verified again and, when the
        /// result is final, fulfilled. A NeedRetry result raises no recovery event; only the
        /// observer hears about it.
        /// </summary>
        private async Task RunRecoveryFlow(Payment<TPurchase, TExtra> payment, bool forceSubscription = false)
        {
            if (payment.Purchase.SkuType == SkuType.Subscription && payment.VerifyStatus == VerifyStatus.Verified && !forceSubscription)
            {
                return;
            }

            if (payment.Purchase.Status != PurchaseStatus.Purchased)
            {
                Log.Debug($"Skip recovery for [ProductName = '{payment.ProductName}'], [PurchaseStatus = '{payment.Purchase.Status}'.");
                return;
            }

            Log.Info("Recovery flow started [ProductName = '" + payment.ProductName + "'].");
            PurchaseRecoveryStarted(payment);

            // Clears the error left by an earlier attempt, so the result reflects only this
            // verification.
            payment.Error = PaymentError.None;
            payment.ErrorDescription = null;

            _paymentObserver.OnPaymentInProcess(payment);
            await Verify(payment);
            if (payment.VerifyStatus == VerifyStatus.Verified)
            {
                await Fulfill(payment, true);
                PurchaseRecovered(payment);
            }
            else if (payment.VerifyStatus == VerifyStatus.Unrecoverable)
            {
                await Fulfill(payment, true);
                PurchaseRecoverFailed(payment);
            }
            
            _paymentObserver.OnPaymentResult(payment);
            Log.Info("Recovery flow completed [ProductName = '" + payment.ProductName + "'].");
        }
        #endregion

        /// <summary>
        /// Awaits purchases, then subscriptions, one after the other. The list is sized to the sum
        /// of their counts, with purchases first.
        /// </summary>
        private async Task<IList<TPurchase>> GetPurchasesAndSubscriptions()
        {
            var purchases = await _purchaseService.GetPurchases(true);
            var subscriptions = await _purchaseService.GetSubscriptions();
            var result = new List<TPurchase>(purchases.Count + subscriptions.Count);
            result.AddRange(purchases);
            result.AddRange(subscriptions);
            return result;
        }

        private void OnPurchaseRestored(TPurchase purchase)
        {
            Log.Info($"Purchase restored [{purchase}].");
            // The restored purchase is only logged. Recovery itself is left to the handler, which
            // gets false to mark a store restore.
            RequestingRecovery(false);
        }

        private void OnPurchaseRequested(string productName)
        {
            Log.Info("Purchase requestred [" + productName + "].");
            this.PurchaseRequested(productName);
        }

        private Task<IList<TPurchase>> GetSubscriptionsInternal() => _purchaseService.GetSubscriptions();

        /// <summary>
        /// Returns false when initialization fails. Otherwise it returns true if any payment ended
        /// with a status other than Verified or Unrecoverable. For example, results of Verified,
        /// NeedRetry and Unrecoverable give true. Payments the flow skipped also count, judged by
        /// the VerifyStatus they already carry.
        /// </summary>
        private async Task<bool> RunRecovery(CancellationToken token, Func<Task<IList<TPurchase>>> purchasesDelegate)
        {
            if (!await Initialize())
            {
                Log.Info("Initialization failed. Skipping recovery flow.");
                if (Debugger.IsAttached)
                    Debugger.Break();
                    
                return false;
            }

            var purchases = await purchasesDelegate();
            Log.Info(string.Format("Found {0} unfulfilled purchases and subscriptions.", purchases.Count));

            var payments = GetPaymentsForRecovery(purchases);
            var retry = false;
            foreach (var payment in payments)
            {
                // Cancellation is checked before each payment and throws
                // OperationCanceledException. Payments already processed keep their results in
                // storage.
                token.ThrowIfCancellationRequested();

                payment.IsRecovery = true;
                _paymentContext.CaptureRecoveryFlow(payment);
                try
                {
                    await RunRecoveryFlow(payment);
                }
                finally 
                {
                    _paymentContext.ReleaseRecoveryFlow();
                }
                retry |= payment.VerifyStatus != VerifyStatus.Verified && payment.VerifyStatus != VerifyStatus.Unrecoverable;
            }

            Log.Info("Recovery flow completed.");
            return retry;
        }

        #region recovery

        /// <summary>
        /// Makes two passes. First, it removes stored verified subscriptions that match no purchase
        /// in the given list, matching by product name and IsSame. Then it reloads storage,
        /// refreshes each stored payment that matches a purchase, and creates and stores a payment
        /// for each purchase that has none. For example, if storage holds verified subscription A
        /// and pending purchase B and the store returns only B, then A is removed, B is updated,
        /// and the result is [B]. Stored payments that match no purchase and are not verified
        /// subscriptions are still returned.
        /// </summary>
        private IReadOnlyList<Payment<TPurchase, TExtra>> GetPaymentsForRecovery(IEnumerable<TPurchase> purchases)
        {
            // The loop iterates over a copy, so removals from storage inside it do not affect this
            // enumeration.
            var payments = new List<Payment<TPurchase, TExtra>>(_paymentStorage.GetAll());
            Log.Info($"Found {payments.Count} payments in local storage.");

            //clear old subscriptions
            foreach (var payment in payments)
            {
                if (payment.Purchase.SkuType != SkuType.Subscription || payment.VerifyStatus != VerifyStatus.Verified)
                {
                    continue;
                }

                var hasSubscription = false;
                foreach (var purchase in purchases)
                {
                    if (!string.Equals(purchase.ProductName, payment.ProductName) || !purchase.IsSame(payment.Purchase))
                    {
                        continue;
                    }

                    hasSubscription = true;
                    break;
                }

                if (hasSubscription)
                {
                    continue;
                }

                Log.Info("Does not have matching subscription for payment [ProductName = '" + payment.ProductName + "'].");
                _paymentStorage.RemoveSafe(payment);
            }

            // Reloading keeps the removed subscriptions from being matched or returned below.
            payments = new List<Payment<TPurchase, TExtra>>(_paymentStorage.GetAll()); //reload payments after clean
            Log.Info($"Remains {payments.Count} payments in local storage after clearing old subscriptions.");

            foreach (var purchase in purchases)
            {
                Payment<TPurchase, TExtra> payment = null;
                foreach (var p in payments)
                {
                    if (!string.Equals(purchase.ProductName, p.ProductName) || !purchase.IsSame(p.Purchase))
                    {
                        continue;
                    }

                    payment = p;
                    Log.Info("Found matching payment for purchase [ProductName = '" + purchase.ProductName + "'].");
                    break;
                }

                if (payment == null)
                {
                    Log.Info("Could not find matching payment for purchase [ProductName = '" + purchase.ProductName + "']. Creating new payment.");                    
                    // The new payment is also added to the in-memory list, so a later identical
                    // purchase in the same input matches it instead of creating a second payment.
                    payment = _paymentFactory.Create(purchase.ProductName, purchase);
                    payments.Add(payment);
                    _paymentStorage.AddSafe(payment);
                }
                else
                {
                    // The base Purchase.Update does nothing; subclasses may refresh the stored
                    // purchase from the store's copy.
                    payment.Purchase.Update(purchase);
                }
            }

            return payments;
        }
        #endregion

        #region common flow

        /// <summary>
        /// Only a positive answer sets Error. If the check throws, only a Warning is recorded and
        /// the purchase goes ahead.
        /// </summary>
        private async Task EnsureProductFulfilled(Payment<TPurchase, TExtra> payment)
        {
            try
            {
                if (await _purchaseService.IsUnfulfilled(payment.ProductName))
                {
                    payment.Error = PaymentError.ProductIsUnfulfilled;
                }
            }
            catch (Exception e)
            {
                Log.Error("Failed to check if purchase is unfulfilled [ProductName = '" + payment.ProductName + "'].", e);
                payment.Warning = PaymentWarning.CheckIsFullfilledError;
                payment.WarningDescription = e.GetType().FullName + ": " + e.Message;
            }
        }

        private async Task Purchase(Payment<TPurchase, TExtra> payment, Func<Payment<TPurchase, TExtra>, Task<TPurchase>> purchaseFunc)
        {
            try
            {
                // The store's result is kept even when it carries an error, so its Status still
                // decides below whether the payment is stored.
                var purchase = await purchaseFunc(payment);
                payment.Purchase = purchase;

                if (purchase.Error != PurchaseError.None)
                {
                    payment.Error = PaymentError.PurchaseServiceError;
                    var purchaseError = purchase.ErrorDescription;
                    payment.ErrorDescription = $"{purchase.Error}: {purchaseError}";
                    Log.Error("Purchase failed [ProductName = '" + payment.ProductName + "']. " + purchaseError);
                }
            }
            catch (Exception e)
            {
                Log.Error("Purchase failed [ProductName = '" + payment.ProductName + "'].", e);
                payment.Error = PaymentError.PurchaseFailedWithException;
                payment.ErrorDescription = e.GetType().FullName + ": " + e.Message;
            }

            // A paid purchase is stored, with a UTC ticks timestamp, before verification. It is
            // then already in storage for GetPaymentsForRecovery to match if verification does not
            // finish.
            if (payment.Purchase != null && payment.Purchase.Status == PurchaseStatus.Purchased)
            {
                payment.PurchaseTimestamp = DateTime.UtcNow.Ticks;
                _paymentStorage.AddSafe(payment);
            }
        }

        private async Task Verify(Payment<TPurchase, TExtra> payment)
        {
            try
            {
                // The verifier sets VerifyStatus. An exception forces NeedRetry and records the
                // error.
                await _paymentVerifier.Verify(payment);
            }
            catch (Exception e)
            {
                Log.Error("Failed to verify purchase [ProductName = '" + payment.ProductName + "'].", e);
                payment.VerifyStatus = VerifyStatus.NeedRetry;
                payment.Error = PaymentError.VerifyFailedWithException;
                payment.ErrorDescription = e.GetType().FullName + ": " + e.Message;
            }

            // Storage follows the result. A verified subscription is kept, so later reconciliation
            // can prune it. Any other verified or unrecoverable payment is removed. Every other
            // status is updated, so the retry state is kept.
            if (payment.VerifyStatus == VerifyStatus.Verified || payment.VerifyStatus == VerifyStatus.Unrecoverable)
            {
                if (payment.Purchase.SkuType == SkuType.Subscription && payment.VerifyStatus == VerifyStatus.Verified)
                {
                    _paymentStorage.UpdateSafe(payment);
                }
                else
                {
                    _paymentStorage.RemoveSafe(payment);
                }
            }
            else
            {
                _paymentStorage.UpdateSafe(payment);
            }
        }

        /// <summary>
        /// Failures are recorded only as warnings. Verify has already updated storage by this
        /// point, so a failed fulfill does not change what is stored.
        /// </summary>
        private async Task Fulfill(Payment<TPurchase, TExtra> payment, bool recovery)
        {
            try
            {
                if (!await _purchaseService.Fulfill(payment.Purchase, recovery))
                {
                    Log.Error($"Failed to fulfill purchase [{payment.Purchase}].");
                    payment.Warning = PaymentWarning.FulfillFailed;
                }
            }
            catch (Exception e)
            {
                Log.Error($"Failed to fulfill purchase [{payment.Purchase}]", e);
                payment.Warning = PaymentWarning.FulfillFailedWithException;
                payment.WarningDescription = e.GetType().FullName + ": " + e.Message;
            }
        }
        #endregion
    }

    /// <summary>
    /// Wraps each storage call so an exception is logged as a warning and swallowed. After a
    /// failure, the in-memory payment and the stored copy can differ, and the calling flow
    /// continues.
    /// </summary>
    static class PaymentStorageExtensions
    {
        private static readonly XLog.Logger Log = LogManager.Default.GetLogger("Payments");

        internal static void AddSafe<TPurchase, TExtra>(this IPaymentStorage<TPurchase, TExtra> paymentStorage, Payment<TPurchase, TExtra> payment) where TPurchase : Purchase where TExtra : class, new()
        {
            try
            {
                paymentStorage.Add(payment);
                Log.Info("Payment added to local storage [ProductName = '" + payment.ProductName + "'].");
            }
            catch (Exception e)
            {
                Log.Warn("Failed to add payment to local storage. Purchase may be lost [ProductName = '" + payment.ProductName + "'].", e);
            }
        }

        internal static void UpdateSafe<TPurchase, TExtra>(this IPaymentStorage<TPurchase, TExtra> paymentStorage, Payment<TPurchase, TExtra> payment) where TPurchase : Purchase where TExtra : class, new()
        {
            try
            {
                paymentStorage.Update(payment);
                Log.Info("Payment added or updated in local storage [ProductName = '" + payment.ProductName + "'].");
            }
            catch (Exception e)
            {
                Log.Warn("Failed to add or update payment in local storage. Purchase may falsely report to be lost on restore [ProductName = '" + payment.ProductName + "'].", e);
            }
        }

        internal static void RemoveSafe<TPurchase, TExtra>(this IPaymentStorage<TPurchase, TExtra> paymentStorage, Payment<TPurchase, TExtra> payment) where TPurchase : Purchase where TExtra : class, new()
        {
            try
            {
                paymentStorage.Remove(payment);
                Log.Info("Payment removed from local storage [ProductName = '" + payment.ProductName + "'].");
            }
            catch (Exception e)
            {
                Log.Warn("Failed to remove payment from local storage. Purchase may falsely report to be lost on restore [ProductName = '" + payment.ProductName + "'].", e);
            }
        }
    }
}
