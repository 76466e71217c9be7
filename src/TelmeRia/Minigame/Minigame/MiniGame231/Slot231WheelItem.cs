/*
 * Prize fields shared by pick and wheel prizes: id, award type, free-spins count and free-spin
 * mode id.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.Minigame.MiniGame231
{
    public class Slot231WheelItem : IBonusPrizeMessage
    {
        public int id { get; set; }
        public BonusPrizeType type { get; set; }
        public int freeSpinsNumber { get; set; }
        public int freeSpinModeId { get; set; }
    }
}
