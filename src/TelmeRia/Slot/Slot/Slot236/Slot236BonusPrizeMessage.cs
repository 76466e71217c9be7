/*
 * Carries one bonus prize as plain settable properties: a progressive prize, a bonus value and
 * free-spins settings. One object can therefore serve as any of the three prize message interfaces
 * it implements.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot236
{
    public class Slot236BonusPrizeMessage : IProgressivePrizeMessage, IBonusPrizeMessage, IFreeSpinsPrizeMessage
    {
        public int id { get; set; }
        public BonusPrizeType type { get; set; }
        
        public int ProgressivePrize { get; set; }
        public int Value { get; set; }
        
        public int FreeSpinsNumber { get; set; }
        public double FreeSpinsMultiplier { get; set; }
        public int FreeSpinModeId { get; set; }
    }
}
