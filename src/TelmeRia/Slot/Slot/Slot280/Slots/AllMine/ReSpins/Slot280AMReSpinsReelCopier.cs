/*
 * Prepares the target mode's reels for re-spins by filling every icon with the configured empty
 * icon id.
 */
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot3;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

namespace TelmeRia.Slot.Slot.Slot280.Slots.AllMine.ReSpins
{
    internal class Slot280AMReSpinsReelCopier : Slot280AbstractReelCopier
    {
        private readonly ISlot280Slot3IconsConfig _slotIconsConfig;

        public Slot280AMReSpinsReelCopier(Slot280GameMode fromMode, Slot280GameMode toMode,
            Slot280SlotConfigurator slotConfigurator, ISlot280Slot3IconsConfig slotIconsConfig) 
            : base(fromMode, toMode, slotConfigurator)
        {
            _slotIconsConfig = slotIconsConfig;
        }

        /// <summary>
        /// Neither slotIndex nor the source mode is read; only ToMode is written, so the re-spin
        /// reels start out as empty icons.
        /// </summary>
        public override void CopyReels(int slotIndex)
        {
            SetAllIconsForMode(ToMode,_slotIconsConfig.EmptyIconId);
        }
    }
}
