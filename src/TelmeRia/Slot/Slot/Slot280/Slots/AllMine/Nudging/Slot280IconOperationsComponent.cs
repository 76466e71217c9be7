/*
 * Points the Slot190 icon operations at one engine of the multi-engine setup: the first engine
 * index configured for FreeSpinsMode3, fixed at construction.
 */
using System.Linq;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot190;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot280.Slots.AllMine.Nudging
{
    internal class Slot280IconOperationsComponent : Slot190IconOperationsComponent
    {
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IMultiEngineIconEnumerators _iconEnumerators;
        private readonly int _engineIndex;

        public Slot280IconOperationsComponent(
            Slot280SlotConfigurator slotConfigurator,
            IMultiReelEngine multiReelEngine,
            IMultiEngineIconEnumerators iconEnumerators)
        {
            _multiReelEngine = multiReelEngine;
            _iconEnumerators = iconEnumerators;

            _engineIndex = slotConfigurator.GetEngineIndexesByMode(Slot280GameMode.FreeSpinsMode3).First();
        }

        /// <summary>
        /// Both hooks index the shared collections with the same fixed index, so the reel engine
        /// and the icon enumerator always belong to the same engine.
        /// </summary>
        protected override void InitReelEngine()
        {
            _reelEngine = _multiReelEngine.ReelEngines[_engineIndex];
        }

        protected override void InitIconEnumerator()
        {
            // The cast throws InvalidCastException if the enumerator at that index does not
            // implement IIconMovingEnumerator.
            _iconEnumerator = (IIconMovingEnumerator)_iconEnumerators.IconEnumerators [_engineIndex];
        }
    }
}
