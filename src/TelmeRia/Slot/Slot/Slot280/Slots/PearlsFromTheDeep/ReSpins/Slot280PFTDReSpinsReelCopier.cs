/*
 * Prepares the PFTD respin reels by filling every icon position of the target mode with the empty
 * icon id from the Slot2 config. No icons are read from the source mode.
 */
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot2;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

namespace TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins
{
    internal class Slot280PFTDReSpinsReelCopier : Slot280AbstractReelCopier
    {
        private readonly ISlot280Slot2IconsConfig _slotIconsConfig;

        public Slot280PFTDReSpinsReelCopier(
            Slot280GameMode fromMode, 
            Slot280GameMode toMode,
            Slot280SlotConfigurator slotConfigurator,
            ISlot280Slot2IconsConfig slotIconsConfig) 
            : base(fromMode, toMode, slotConfigurator)
        {
            _slotIconsConfig = slotIconsConfig;
        }

        /// <summary>
        /// slotIndex is not used, so the result is the same for every slot.
        /// </summary>
        public override void CopyReels(int slotIndex)
        {
            SetAllIconsForMode(ToMode, _slotIconsConfig.EmptyIconId);
        }
    }
}
