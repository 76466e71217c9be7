/*
 * Runs the Slot124 ordinary nudging against one engine of the multi-engine setup. That engine is
 * the first index configured for FreeSpinsMode3, and nudging gets that engine's reels, view reels
 * and win lines.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot124;
using Line = TelmeRia.Core.ReelNetAPI.Line;
using ReelEngine = TelmeRia.Core.ReelEngine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot280.Slots.AllMine.Nudging
{
    internal class Slot280OrdinaryNudgingComponent : Slot124OrdinaryNudgingComponent
    {
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly int _engineIndex;

        /// <summary>
        /// These properties index the shared engine list and response holder on every read, so they
        /// follow whatever sub-results the holder currently has for that engine rather than a
        /// snapshot.
        /// </summary>
        protected override ReelEngine ReelEngine => _multiReelEngine.ReelEngines[_engineIndex];
        protected override List<List<int>> ViewReels => _responseHolder.SubViewReels [_engineIndex];
        protected override List<Line> WinLines => _responseHolder.SubWinLines[_engineIndex];

        public Slot280OrdinaryNudgingComponent(
            Slot280SlotConfigurator slotConfigurator, 
            IMultiReelEngine multiReelEngine, 
            IMultiEngineResponseHolder responseHolder,
            IIconOperationsComponent iconOperationsComponent,
            ISlotActionsHelper freezeComponent,
            IList<int> nudgingIcons) 
            : base(iconOperationsComponent, freezeComponent, nudgingIcons)
        {
            _multiReelEngine = multiReelEngine;
            _responseHolder = responseHolder;
            // First throws if the configurator lists no engine for FreeSpinsMode3.
            _engineIndex = slotConfigurator.GetEngineIndexesByMode(Slot280GameMode.FreeSpinsMode3).First();
        }      
    }
}
