using System.Collections.Generic;
using Slots.Common.API.Model.Payments;

namespace Slots.Common.PaymentsV2
{
    /// <summary>
    /// Builds the store's own request that confirms a purchase to the server, from the store's receipt fields.
    /// </summary>
    public interface IUpdateTransactionRequestProvider
    {
        UpdateTransactionRequest GetUpdateTransactionRequest(IDictionary<string, string> storeSpecificParams);
    }
}
