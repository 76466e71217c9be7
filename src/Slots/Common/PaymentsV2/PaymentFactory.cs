using InAppPurchases;

namespace Slots.Common.PaymentsV2
{
    /// <summary>
    /// A new payment for a product asked for with its extra data, or one for a purchase the store holds (with new extra
    /// data: nothing but the purchase is known of it).
    /// </summary>
    public class PaymentFactory<TPurchase, TExtra> : IPaymentFactory<TPurchase, TExtra>
        where TPurchase : Purchase
        where TExtra : class, new()
    {
        public Payment<TPurchase, TExtra> Create(string productName, TExtra extra)
        {
            return new Payment<TPurchase, TExtra>(productName, extra);
        }

        public Payment<TPurchase, TExtra> Create(string productName, TPurchase purchase)
        {
            return new Payment<TPurchase, TExtra>(productName, new TExtra()) { Purchase = purchase };
        }
    }
}
