/*
 * Prize entry that adds a multiplier, a value shown for picks, and a progressive size to the wheel
 * prize fields.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.Minigame.MiniGame231
{
    public class Slot231BonusPrizeMessage : Slot231WheelItem
    {
        public float freeSpinsMultiplier { get; set; }
        public int value { get; set; }
        public int progressiveSize { get; set; }
    }
}
