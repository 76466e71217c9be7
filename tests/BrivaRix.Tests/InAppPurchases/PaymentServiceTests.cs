/*
 * Drives PaymentService end to end through an in-memory Store and the shared doubles, covering
 * three paths. In the first, a purchase is verified, fulfilled and dropped from storage. In the
 * second, an unfulfilled product stops the buy. In the third, a failed verification is kept and
 * later completed by PaymentRecoveryService. xUnit builds a new class instance for each test, so
 * every test starts with an empty store, empty storage and a verifier that does not fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using global::InAppPurchases;
using Xunit;

namespace BrivaRix.Tests.InAppPurchases
{
    public class PaymentServiceTests
    {
        private readonly Store _store = new Store();
        private readonly Storage<TestPurchase> _storage = new Storage<TestPurchase>();
        private readonly Verifier<TestPurchase> _verifier = new Verifier<TestPurchase>();
        private readonly PaymentService<TestPurchase, Extra> _service;

        public PaymentServiceTests()
        {
            // The same _store and _storage instances are given to the service and kept in fields,
            // so the asserts can read exactly the state the service changed.
            _service = new PaymentService<TestPurchase, Extra>(_store, new PaymentContext<TestPurchase, Extra>(), new Factory<TestPurchase>(), _storage, _verifier,
                new PaymentObserverStub<TestPurchase, Extra>());
        }

        [Fact]
        public async Task APurchaseIsVerifiedFulfilledAndForgotten()
        {
            IPayment<Extra> purchased = null;
            // The handler is attached before Buy so it cannot miss an event raised during the
            // call.
            _service.Purchased += p => purchased = p;

            var payment = await _service.Buy("coins", new Extra {Tag = "shop"});

            Assert.Same(payment, purchased);
            Assert.Equal(VerifyStatus.Verified, payment.VerifyStatus);
            Assert.Equal("shop", payment.Extra.Tag);
            // Store.Purchase builds the token as "token-" plus the product name, so buying "coins"
            // must fulfil "token-coins" exactly once.
            Assert.Equal(new[] {"token-coins"}, _store.Fulfilled);
            // An empty storage after success means the service does not keep a payment once it is
            // verified and fulfilled.
            Assert.Empty(_storage.Payments);
        }

        [Fact]
        public async Task AnUnfulfilledProductIsNotBoughtAgain()
        {
            _store.Unfulfilled = true;

            var payment = await _service.Buy("coins", new Extra());

            Assert.Equal(PaymentError.ProductIsUnfulfilled, payment.Error);
            // A null Purchase shows that the store was never asked to buy once the product was
            // reported as unfulfilled.
            Assert.Null(payment.Purchase);
        }

        [Fact]
        public async Task AFailedVerificationIsKeptAndRecoveredLater()
        {
            var requested = new List<bool>();
            _service.RequestingRecovery += afterDelay => requested.Add(afterDelay);
            _verifier.Fails = true;

            var payment = await _service.Buy("coins", new Extra {Tag = "shop"});

            // With Fails set, Verifier throws a TimeoutException, and the test expects this to be
            // recorded as NeedRetry with VerifyFailedWithException rather than passed on to the
            // caller.
            Assert.Equal(VerifyStatus.NeedRetry, payment.VerifyStatus);
            Assert.Equal(PaymentError.VerifyFailedWithException, payment.Error);
            // Exactly one recovery request is expected, and its argument is true.
            Assert.Equal(new[] {true}, requested);
            // The failed payment must stay in storage, since recovery later needs it.
            Assert.Single(_storage.Payments);

            IPayment<Extra> recovered = null;
            _service.PurchaseRecovered += p => recovered = p;
            _verifier.Fails = false;
            // The owned purchase has the same product and token that Store.Purchase produced, so
            // recovery finds a purchase in the store that matches the kept payment.
            _store.Owned.Add(new TestPurchase {ProductName = "coins", Token = "token-coins", Status = PurchaseStatus.Purchased});
            using (var recovery = new PaymentRecoveryService(_service, new PaymentRecoverySettings(false, 0)))
                await recovery.Run();

            // The Tag "shop" has to come from the kept payment; a payment rebuilt only through
            // Factory's purchase-based Create would carry an empty Extra and fail this check.
            Assert.Equal("shop", recovered.Extra.Tag);
            Assert.Equal(VerifyStatus.Verified, recovered.VerifyStatus);
            // A single entry proves the failed first attempt fulfilled nothing and that recovery
            // fulfilled the purchase once.
            Assert.Equal(new[] {"token-coins"}, _store.Fulfilled);
            Assert.Empty(_storage.Payments);
        }

        public class TestPurchase : Purchase
        {
            public string Token;
            /// <summary>
            /// Validity depends only on the token, which is what Verifier checks through IsValid.
            /// </summary>
            public override bool IsValid => Token != null;
            public override PurchaseType PurchaseType => PurchaseType.Internal;
            public override string[] GetUniqueKeys() => new[] {"token"};
            public override IDictionary<string, string> GetValues() => new Dictionary<string, string> {{"token", Token}};
        }

        /// <summary>
        /// A store that always succeeds. Purchase returns a fresh purchased TestPurchase,
        /// IsUnfulfilled reports the Unfulfilled flag, and GetPurchases returns the Owned list
        /// itself, so later additions to Owned are visible to the next call.
        /// </summary>
        private sealed class Store : IPurchaseService<TestPurchase, Extra>
        {
            public bool Unfulfilled;
            public readonly List<TestPurchase> Owned = new List<TestPurchase>();
            public readonly List<string> Fulfilled = new List<string>();
            /// <summary>
            /// Both events start with a no-op handler, so they can be raised without a null check.
            /// </summary>
            public event Action<TestPurchase> PurchaseRestored = _ => { };
            public event Action<string> PurchaseRequested = _ => { };
            public PurchaseType PurchaseType => PurchaseType.Internal;
            public bool CanMakePayments => true;
            public bool AreSubscriptionsSupported => false;
            public Task<bool> Initialize() => Task.FromResult(true);

            public Task<TestPurchase> Purchase(string productName, Extra extra) =>
                Task.FromResult(new TestPurchase {ProductName = productName, Token = "token-" + productName, Status = PurchaseStatus.Purchased, SkuType = SkuType.InApp});

            /// <summary>
            /// There are no pending purchases, so this method is expected never to run; if it were
            /// called, the test would fail with NotSupportedException.
            /// </summary>
            public Task<TestPurchase> ProcessPendingPurchase(string productName, Extra extra) => throw new NotSupportedException();
            public IEnumerable<string> GetPendingPurchases() => Array.Empty<string>();
            public Task<bool> IsUnfulfilled(string productName) => Task.FromResult(Unfulfilled);

            public Task<bool> Fulfill(TestPurchase purchase, bool recovery)
            {
                Fulfilled.Add(purchase.Token);
                return Task.FromResult(true);
            }

            public Task<IList<TestPurchase>> GetPurchases(bool recovery) => Task.FromResult<IList<TestPurchase>>(Owned);
            public Task<IList<TestPurchase>> GetSubscriptions() => Task.FromResult<IList<TestPurchase>>(new List<TestPurchase>());
            public Task<bool> IsAvailable(string productName) => Task.FromResult(true);
        }
    }
}
