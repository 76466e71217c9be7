namespace Slots.Common.PaymentsV2.NPS
{
    /// <summary>
    /// The game's data kept with a store payment while it is in process (the payment system's extra).
    /// </summary>
    public class PaymentExtra
    {
    }
}
