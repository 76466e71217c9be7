/*
 * Writes payment events for buy actions by source, page impressions and user actions with success
 * flags, and exposes a read-only TranFunnelId.
 */
using Slots.Common.Analytics.EventStreaming.Enums;

namespace ZALVETIA.Common.Model.TimeTravelBonus
{
    public interface ITtbPaymentsWriter
    {
        void UserBuyAction(BuyActionSource buyActionSource);
        void PaymentPageImpressionEvent(TtbPaymentInfo paymentInfo, bool isSuccess);
        void PaymentPageUserAction(bool isSuccess, int index = 0);
        string TranFunnelId { get; }
    }
}
