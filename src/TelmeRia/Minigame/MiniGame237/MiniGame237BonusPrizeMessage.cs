/*
 * Prize entry for game 237 with an id, a prize type and a jackpot id, but no coin amount.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame237
{
    public class MiniGame237BonusPrizeMessage : IBonusPrizeMessage, IJackpotPrize, IEmptyJackpotPrize
    {
        public int id { get; set; }
        
        public BonusPrizeType type { get; set; }
        
        public int jackpotId { get; set; }
    }
}
