using System.Collections.Generic;
using System.Linq;

namespace Slots.Common.Lobby.Model.Payments
{
    /// <summary>
    /// A payment page as the server gives it: its id and its coins packages.
    /// </summary>
    public class PaymentPage : IPaymentPage
    {
        public int id { get; set; }
        public List<CoinsCurrencyInfo> coins { get; set; }

        public List<T> GetCurrencyInfos<T>() where T : CurrencyInfoBase
        {
            return (coins ?? new List<CoinsCurrencyInfo>()).OfType<T>().ToList();
        }
    }
}
