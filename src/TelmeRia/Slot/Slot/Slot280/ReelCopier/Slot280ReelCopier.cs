/*
 * Gathers the reel copiers of every slot configuration into one list. When asked to copy between
 * two modes, it runs the first copier registered for that from/to pair.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

namespace TelmeRia.Slot.Slot.Slot280.ReelCopier
{
    internal class Slot280ReelCopier
    {
        private const int UndefinedSlotIndex = -1;
        
        private readonly IReadOnlyList<ISlot280ReelCopier> _reelCopiers;
        
        public Slot280ReelCopier(
            Slot280SlotConfigurator slotConfigurator)
        {
            _reelCopiers = slotConfigurator.SlotConfigurations.SelectMany(x=>x.ReelCopiers).ToList();
        }

        public void CopyReels(Slot280GameMode fromMode, Slot280GameMode toMode, int slotIndex = UndefinedSlotIndex)
        {
            // When several copiers share a pair, the earliest one in configuration order wins.
            // With no match, nothing is copied. slotIndex defaults to -1.
            var reelCopier = _reelCopiers.FirstOrDefault(x => x.FromMode == fromMode && x.ToMode == toMode);
            reelCopier?.CopyReels(slotIndex);
        }
    }
}
