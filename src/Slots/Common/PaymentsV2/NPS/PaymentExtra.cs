using Slots.Common.API.Model.Payments;

namespace Slots.Common.PaymentsV2.NPS
{
    /// <summary>
    /// The game's data kept with a store payment while it is in process (the payment system's extra): the server's
    /// answer once it has verified the purchase.
    /// </summary>
    public class PaymentExtra
    {
        public PaymentInfo PaymentInfo { get; set; }
    }
}
