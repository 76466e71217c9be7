using System;
using System.Threading.Tasks;
using InAppPurchases;
using Slots.Common.API.Model.Payments;
using Slots.Common.Lobby.Model.Payments;
using Slots.Common.PaymentsV2;
using Slots.Common.PaymentsV2.NPS;
using XLog;

namespace ZALVETIA.Common.Model.Payment
{
    /// <summary>
    /// Buys through the store's payment service: a page's currency info is bought as its store product, which the game
    /// server verifies and credits before the store's purchase is consumed. Initialize starts the recovery of purchases
    /// paid and not yet credited (the app ended in between, the server could not be reached).
    /// </summary>
    public class PaymentFacade : IPaymentFacade
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentFacade));

        private readonly IPaymentService<PaymentExtra> _paymentService;
        private readonly IPaymentRecoveryService _recoveryService;

        public PaymentFacade(IPaymentService<PaymentExtra> paymentService, IPaymentRecoveryService recoveryService)
        {
            _paymentService = paymentService;
            _recoveryService = recoveryService;
        }

        public event Action Purchased;

        public async void Initialize()
        {
            await _recoveryService.Run();
        }

        /// <summary>
        /// The server's answer to the purchase once it is credited; null when it was not bought (cancelled, failed,
        /// refused, or left to the recovery).
        /// </summary>
        public async Task<PaymentInfo> Buy(ProductType productType, int paymentPageId, CurrencyInfoBase currencyInfo,
            TransactionSource transactionSource, PaymentType paymentType, string tranFunnelId)
        {
            Log.Info($"Buying {productType} {currencyInfo.sku} of the {paymentType} page {paymentPageId} (funnel {tranFunnelId})");
            var payment = await _paymentService.Buy(currencyInfo.sku, new PaymentExtra());
            if (payment.VerifyStatus != VerifyStatus.Verified)
            {
                Log.Info($"Not bought: {payment}");
                return null;
            }

            Log.Info($"Bought {payment.ProductName}: {payment.Extra.PaymentInfo.coins} coins");
            Purchased?.Invoke();
            return payment.Extra.PaymentInfo;
        }

        /// <summary>
        /// No part gives a transaction's store product (an option's bundle names none), so a transaction is not bought.
        /// </summary>
        public Task<PaymentInfo> Buy(ProductType productType, long transactionId, Option<object> purchaseOption, string tranFunnelId)
        {
            throw new NotSupportedException("Buying an existing transaction is not supported");
        }
    }
}
