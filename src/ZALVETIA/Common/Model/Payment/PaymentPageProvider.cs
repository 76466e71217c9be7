using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Lobby.Model.Payments;
using Slots.Common.Machines;
using Slots.Common.PaymentsV2;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.Model.Payment
{
    /// <summary>
    /// Gets payment pages from the game server: with the reconnect popup of the request facade (on the current stage's
    /// screen), repeated until the page comes or the token is cancelled, or silently, once.
    /// </summary>
    public class PaymentPageProvider : IPaymentPageProvider
    {
        private readonly PaymentServerRequests _requests;
        private readonly ISlotRequestFacade _requestFacade;

        public PaymentPageProvider(PaymentServerRequests requests, ISlotRequestFacade requestFacade)
        {
            _requests = requests;
            _requestFacade = requestFacade;
        }

        public Task<IPaymentPage> GetPaymentPage(PaymentType paymentType, IViewContext screen, CancellationToken cancellationToken,
            bool useSilentReconnect = true, bool allowCancellingRepeat = true)
        {
            return _requestFacade.CallAndRepeatWhileFails(() => GetPaymentPageSilentAsync(paymentType, cancellationToken), cancellationToken);
        }

        public async Task<IPaymentPage> GetPaymentPageSilentAsync(PaymentType paymentType, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await _requests.GetPaymentPageAsync(paymentType, cancellationToken);
        }
    }
}
