using System.Threading;
using System.Threading.Tasks;
using InAppPurchases;
using Slots.Common.PaymentsV2.NPS;

namespace Slots.Common.PaymentsV2
{
    /// <summary>
    /// Hands a store purchase to the game server (the store's update transaction request, from its receipt's
    /// values), which verifies and credits it: the server's answer goes with the payment and the session takes the
    /// user's level and balance from it. A purchase the server refuses can never be verified; a failed request throws,
    /// and the payment is tried again later.
    /// </summary>
    public class PaymentVerifier<TPurchase> : IPaymentVerifier<TPurchase, PaymentExtra> where TPurchase : Purchase
    {
        private readonly PaymentServerRequests _requests;
        private readonly IUpdateTransactionRequestProvider _requestProvider;
        private readonly IGameSession _gameSession;

        public PaymentVerifier(PaymentServerRequests requests, IUpdateTransactionRequestProvider requestProvider, IGameSession gameSession)
        {
            _requests = requests;
            _requestProvider = requestProvider;
            _gameSession = gameSession;
        }

        public async Task Verify(Payment<TPurchase, PaymentExtra> payment)
        {
            var transaction = _requestProvider.GetUpdateTransactionRequest(payment.GetValidationValues());
            var info = await _requests.UpdateTransactionAsync(transaction, CancellationToken.None);
            if (info == null)
            {
                payment.VerifyStatus = VerifyStatus.Unrecoverable;
                return;
            }

            payment.Extra.PaymentInfo = info;
            _gameSession.UpdateData(info.userLevel, info.userStatus);
            payment.VerifyStatus = VerifyStatus.Verified;
        }
    }
}
