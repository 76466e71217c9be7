/*
 * Reverse of the base-game-to-free-spins copier: it reads the first engine of the source mode and
 * writes onto the target-mode engine chosen by slotIndex.
 */
using System.Linq;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;

namespace TelmeRia.Slot.Slot.Slot280.ReelCopier.BaseGameAndFreeSpins
{
    internal class Slot280FreeSpinsToBaseGameReelCopier : Slot280AbstractReelCopier
    {
        public Slot280FreeSpinsToBaseGameReelCopier(
            Slot280.SlotSwitcher.SlotModes.Slot280GameMode fromMode,
            Slot280.SlotSwitcher.SlotModes.Slot280GameMode toMode,
            Slot280SlotConfigurator slotConfigurator) : base(fromMode, toMode, slotConfigurator)
        {
        }

        public override void CopyReels(int slotIndex)
        {
            // First runs before the index check, so an empty source mode throws even when the
            // index is out of range.
            var fromEngine = SlotConfigurator.GetEnginesByMode(FromMode).First();
            var toModeEngines = SlotConfigurator.GetEnginesByMode(ToMode);
            
            // An index of -1, or one past the last engine, leaves the reels untouched.
            if (slotIndex < 0 || slotIndex >= toModeEngines.Count)
            {
                return;
            }

            var toEngine = toModeEngines[slotIndex];

            CopyEngineToEngine(fromEngine, toEngine);
        }
    }
}
