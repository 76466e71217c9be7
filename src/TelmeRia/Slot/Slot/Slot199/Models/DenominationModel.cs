using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// The machine's denominations, added lowest first (as the denomination feature lists them).
    /// </summary>
    public class DenominationModel
    {
        private readonly List<BetModel> _bets = new List<BetModel>();

        /// <summary>
        /// The highest denomination: the last added, or null while there is none.
        /// </summary>
        public BetModel MaxBet => _bets.LastOrDefault();

        public void AddBet(BetModel bet)
        {
            _bets.Add(bet);
        }
    }
}
