using System;
using System.Threading;
using System.Threading.Tasks;
using Core;
using GartaVan;
using GartaVan.Request;
using GartaVan.Response;
using Slots.Common.API.Model.Payments;
using Slots.Common.Lobby.Model.Payments;
using Telrania.Serialization;

namespace Slots.Common.PaymentsV2
{
    /// <summary>
    /// The payment requests on the game server, through the authorized HTTP service, which adds the user's session: a
    /// payment page ("payment-service/payment-pages/{type}") and a store purchase handed over to be verified and credited
    /// ("payment-service/transactions", the store's update transaction request). No part names these paths: they are
    /// this build's own. An answer other than 200 throws AppException, but for a purchase the server refuses (400).
    /// </summary>
    public class PaymentServerRequests
    {
        public const string PaymentsPath = "payment-service";

        private const int Refused = 400;

        private readonly IHttpService _httpService;
        private readonly IDtoFormatter _formatter;
        private readonly Uri _paymentsUri;

        public PaymentServerRequests(IHttpService httpService, IDtoFormatter formatter, Uri serverUri)
        {
            _httpService = httpService;
            _formatter = formatter;
            _paymentsUri = new Uri(serverUri, PaymentsPath);
        }

        public async Task<PaymentPage> GetPaymentPageAsync(PaymentType paymentType, CancellationToken cancellationToken)
        {
            var response = await SendAsync(new HttpRequest(HttpMethod.Get, $"{_paymentsUri.AbsoluteUri}/payment-pages/{paymentType}"),
                cancellationToken).ConfigureAwait(false);
            return _formatter.Deserialize<PaymentPage>(response.Content);
        }

        /// <summary>
        /// The server's answer to the purchase once it is credited; null when the server refuses it (it will never be).
        /// </summary>
        public async Task<PaymentInfo> UpdateTransactionAsync(UpdateTransactionRequest transaction, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.Post, $"{_paymentsUri.AbsoluteUri}/transactions").WithJsonContent(_formatter.Serialize(transaction));
            var response = await SendAsync(request, cancellationToken, Refused).ConfigureAwait(false);
            return response.StatusCode == Refused ? null : _formatter.Deserialize<PaymentInfo>(response.Content);
        }

        private async Task<HttpResponseWithStringContent> SendAsync(HttpRequest request, CancellationToken cancellationToken, int answered = 200)
        {
            var response = await _httpService.GetStringResponseAsync(request, cancellationToken).ConfigureAwait(false);
            if (response.StatusCode != 200 && response.StatusCode != answered)
                throw new AppException($"{request.Url} answered {response.StatusCode}: {response.Content}");
            return response;
        }
    }
}
