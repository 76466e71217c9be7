/*
 * Holds the from and to modes that the dispatcher compares against. Because CopyReels is empty,
 * any request matched to this copier returns immediately without copying symbols.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;

namespace TelmeRia.Slot.Slot.Slot280.ReelCopier.GiantReelFreeSpinsAndGiantReelReSpins
{
    internal class Slot280GiantReelFreeSpinsToGiantReelReSpinsReelCopier : Slot280AbstractReelCopier
    {
        public Slot280GiantReelFreeSpinsToGiantReelReSpinsReelCopier(
            Slot280.SlotSwitcher.SlotModes.Slot280GameMode fromMode,
            Slot280.SlotSwitcher.SlotModes.Slot280GameMode toMode,
            Slot280SlotConfigurator slotConfigurator) : base(fromMode, toMode,
            slotConfigurator)
        {
        }

        public override void CopyReels(int slotIndex)
        {
        }
    }
}
