/*
 * Payment contract with two purchase paths that each return a PaymentInfo task and take a
 * tranFunnelId. One path starts from a payment page id, currency, transaction source and payment
 * type; the other from an existing transaction id and an optional purchase option.
 */
using System;
using System.Threading.Tasks;
using Slots.Common.API.Model.Payments;
using Slots.Common.Lobby.Model.Payments;
using Slots.Common.PaymentsV2;

namespace ZALVETIA.Common.Model.Payment
{
    public interface IPaymentFacade
    {
        Task<PaymentInfo> Buy(ProductType productType, int paymentPageId, CurrencyInfoBase currencyInfo, TransactionSource transactionSource, PaymentType paymentType, string tranFunnelId);
        Task<PaymentInfo> Buy(ProductType productType, long transactionId, Option<object> purchaseOption, string tranFunnelId);
        event Action Purchased;

        void Initialize();
    }
}
