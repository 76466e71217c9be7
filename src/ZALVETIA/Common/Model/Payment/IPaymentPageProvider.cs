/*
 * Fetches an IPaymentPage for a payment type, either against a screen with silent reconnect and
 * repeat cancelling allowed by default, or silently with no view context.
 */
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Lobby.Model.Payments;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.Model.Payment
{
    public interface IPaymentPageProvider
    {
        Task<IPaymentPage> GetPaymentPage(PaymentType paymentType, IViewContext screen, CancellationToken cancellationToken, bool useSilentReconnect = true, bool allowCancellingRepeat = true);
        Task<IPaymentPage> GetPaymentPageSilentAsync(PaymentType paymentType, CancellationToken cancellationToken = default(CancellationToken));
    }
}
