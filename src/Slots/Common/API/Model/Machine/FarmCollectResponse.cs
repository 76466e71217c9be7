/*
 * Extends the collect reply with a card message and a CurrencyBalance list of per-currency
 * balances.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class FarmCollectResponse : CollectResponse
    {
        public FarmCardMessage CardMessage { get; set; }
        public double collectWin { get; set; }
        public List<Currency> CurrencyBalance { get; set; }
        public int gemsCount { get; set; }
    }
}
