/*
 * Copies the stopped symbols of one source-mode engine, picked by slotIndex, onto the first engine
 * of the target mode. The cell-by-cell work is done by CopyEngineToEngine.
 */
using System;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using Monosyne.Entities;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot280.ReelCopier.BaseGameAndFreeSpins
{
    internal class Slot280BaseGameToFreeSpinsReelCopier : Slot280AbstractReelCopier
    {
        public Slot280BaseGameToFreeSpinsReelCopier(
            Slot280.SlotSwitcher.SlotModes.Slot280GameMode fromMode,
            Slot280.SlotSwitcher.SlotModes.Slot280GameMode toMode,
            Slot280SlotConfigurator slotConfigurator) : base(fromMode, toMode, slotConfigurator)
        {
        }


        public override void CopyReels(int slotIndex)
        {
            var fromModeEngines = SlotConfigurator.GetEnginesByMode(FromMode);

            // An out-of-range index makes the call a silent no-op. This includes the default -1
            // that the dispatcher passes when it gets no index.
            if (slotIndex < 0 || slotIndex >= fromModeEngines.Count)
            {
                return;
            }

            var fromEngine = fromModeEngines[slotIndex];

            // The target is always the first engine of its mode. First throws if that mode has no
            // engines.
            var toEngine = SlotConfigurator.GetEnginesByMode(ToMode).First();
            
            CopyEngineToEngine(fromEngine, toEngine);
            
        }
    }
}
