/*
 * Runs the in-app purchase stack on the Android billing client: PaymentService over
 * GooglePlayPurchaseService over GooglePlayBillingService, with a PlayStore whose products and
 * outcomes the tests set. The test class serves as its own activity provider and purchase
 * observer, and each observer callback appends a short label to _events so the tests can check the
 * order of billing steps. A purchase the store is not told to pay ends cancelled with nothing
 * stored. One set up with PayNextFlow is purchased, verified and consumed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using global::InAppPurchases;
using global::InAppPurchases.Android.Common;
using global::InAppPurchases.GooglePlay;
using Xunit;

namespace BrivaRix.Tests.InAppPurchases
{
    public class GooglePlayTests : IActivity, IGooglePlayPurchaseObserver
    {
        private readonly List<string> _events = new List<string>();
        private readonly Storage<GooglePlayPurchase> _storage = new Storage<GooglePlayPurchase>();
        private readonly PaymentService<GooglePlayPurchase, Extra> _service;

        public GooglePlayTests()
        {
            // Resets the store before adding the single product, so nothing set by another test
            // remains.
            PlayStore.Reset();
            PlayStore.AddProduct("coins", "inapp", 0.99m, "USD");
            // Both the billing service and the purchase service are given this class, so their
            // callbacks land in _events.
            var store = new GooglePlayPurchaseService<Extra>(new GooglePlayBillingService(this, this), new SkuTypeProviderStub(), this);
            _service = new PaymentService<GooglePlayPurchase, Extra>(store, new PaymentContext<GooglePlayPurchase, Extra>(), new Factory<GooglePlayPurchase>(),
                _storage, new Verifier<GooglePlayPurchase>(), new PaymentObserverStub<GooglePlayPurchase, Extra>());
        }

        public Activity Activity { get; } = new Activity();

        [Fact]
        public async Task TheStoreAccountPaysForNothing()
        {
            var payment = await _service.Buy("coins", new Extra());

            Assert.Equal(PurchaseStatus.Cancelled, payment.Purchase.Status);
            Assert.NotEqual(VerifyStatus.Verified, payment.VerifyStatus);
            Assert.Empty(_storage.Payments);
            // Without PayNextFlow the flow ends cancelled after the connection starts and
            // completes and existing purchases are listed.
            Assert.Equal(new[] {"init started", "init completed", "listed", "canceled"}, _events);
        }

        [Fact]
        public async Task ProductsCarryTheStorePrice()
        {
            var provider = new GooglePlayProductProvider(new GooglePlayBillingService(this, this), new SkuTypeProviderStub());

            var coins = await provider.GetProduct("coins");
            var unknown = await provider.GetProduct("gems");

            Assert.True(coins.IsAvailable);
            Assert.Equal("USD", coins.CurrencyCode);
            Assert.Contains("0.99", coins.FormattedPrice);
            // An id the store does not list comes back as an unavailable product, not as an error.
            Assert.False(unknown.IsAvailable);
            Assert.Equal(new[] {"coins"}, (await provider.GetProducts()).Keys);
        }

        [Fact]
        public async Task APaidPurchaseIsVerifiedAndConsumed()
        {
            PlayStore.PayNextFlow("coins");

            var payment = await _service.Buy("coins", new Extra());

            Assert.Equal(PurchaseStatus.Purchased, payment.Purchase.Status);
            Assert.Equal(VerifyStatus.Verified, payment.VerifyStatus);
            Assert.Equal(PaymentWarning.None, payment.Warning);
            Assert.Contains("consumed", _events);
            Assert.Equal(ProductAvailabilityResult.Yes, await _service.IsAvailable("coins"));
            // Because the first purchase was consumed, buying the same product again does not fail
            // as unfulfilled.
            Assert.False((await _service.Buy("coins", new Extra())).Error == PaymentError.ProductIsUnfulfilled);
        }

        /// <summary>
        /// Each callback records one label; the tests either compare the whole sequence or check
        /// for a single label.
        /// </summary>
        void IGooglePlayPurchaseObserver.OnInitStarted() => _events.Add("init started");
        void IGooglePlayPurchaseObserver.OnInitCompleted() => _events.Add("init completed");
        void IGooglePlayPurchaseObserver.OnInitFailed() => _events.Add("init failed");
        void IGooglePlayPurchaseObserver.OnGetPurchasesCompleted(string response, bool recovery) => _events.Add("listed");
        void IGooglePlayPurchaseObserver.OnGetPurchasesFailed(string message, bool recovery) => _events.Add("list failed");
        void IGooglePlayPurchaseObserver.OnLaunchStoreViewCompleted(string response) => _events.Add("store view");
        void IGooglePlayPurchaseObserver.OnLaunchStoreViewFailed(string message) => _events.Add("store view failed");
        void IGooglePlayPurchaseObserver.OnPurchaseCompleted(string response) => _events.Add("purchased");
        void IGooglePlayPurchaseObserver.OnPurchaseCanceled(string response) => _events.Add("canceled");
        void IGooglePlayPurchaseObserver.OnPurchaseFailed(string response, string message) => _events.Add("failed");
        void IGooglePlayPurchaseObserver.OnPurchaseConsumed(bool recovery) => _events.Add("consumed");
        void IGooglePlayPurchaseObserver.OnPurchaseConsumeFailed(string message, bool recovery) => _events.Add("consume failed");
    }
}
