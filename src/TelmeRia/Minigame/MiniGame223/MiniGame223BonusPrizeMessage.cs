/*
 * Prize entry for game 223: an id, a prize type, a coin amount scaled by the average bet, and a
 * jackpot id.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame223
{
    public class MiniGame223BonusPrizeMessage : IBonusPrizeMessage, ICoinsPrize, IJackpotPrize
    {
        public int id { get; set; }
        public BonusPrizeType type { get; set; }
        public double coinsPrize { get; set; }

        public int jackpotId { get; set; }
    }
}
