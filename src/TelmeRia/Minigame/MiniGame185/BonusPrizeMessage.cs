/*
 * Plain data object for one bonus prize, carrying its id, prize type, multiplier, free-spin count
 * and jackpot id.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame185
{
    public class BonusPrizeMessage : IBonusPrizeMessage
    {
        public int id { get; set; }
        public BonusPrizeType type { get; set; }
        public int multiplier { get; set; }
        public int freeSpinsNumber { get; set; }
        public int jackpotId { get; set; }
    }
}
