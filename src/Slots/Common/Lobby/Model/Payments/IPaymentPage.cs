using System.Collections.Generic;

namespace Slots.Common.Lobby.Model.Payments
{
    public interface IPaymentPage
    {
        /// <summary>
        /// The page's id on the server.
        /// </summary>
        int id { get; }

        /// <summary>
        /// The page's packages of the asked currency kind.
        /// </summary>
        List<T> GetCurrencyInfos<T>() where T : CurrencyInfoBase;
    }
}
