/*
 * Builds the Google Play form of a transaction-update request by copying the signed purchase data
 * and its signature out of the store-specific parameters.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Payments;
using Slots.Common.PaymentsV2;

namespace Slots.Android.Google.Payments
{
    public class GoogleUpdateTransactionRequest : UpdateTransactionRequest
    {
        public string signedData;
        public string signature;
    }

    public class GoogleUpdateTransactionRequestProvider : IUpdateTransactionRequestProvider
    {
        public UpdateTransactionRequest GetUpdateTransactionRequest(IDictionary<string, string> storeSpecificParams)
        {
            // Indexing the dictionary throws KeyNotFoundException when either key is missing.
            return new GoogleUpdateTransactionRequest
            {
                signedData = storeSpecificParams["signedData"],
                signature = storeSpecificParams["signature"]
            };
        }
    }
}
