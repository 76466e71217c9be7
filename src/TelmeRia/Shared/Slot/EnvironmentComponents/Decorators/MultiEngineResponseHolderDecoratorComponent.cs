/*
 * Exposes the multi-engine environment's response holder, with sub-view reels, win lines and
 * active flags per engine.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the per-engine results of a multi-engine machine.
    /// </summary>
    public class MultiEngineResponseHolderDecoratorComponent : EnvironmentComponent, IMultiEngineResponseHolder
    {
        /// <summary>
        /// The cast throws InvalidCastException on any environment that is not multi-engine.
        /// </summary>
        private MultiEngineMachineEnvironment MultiEnvironment => (MultiEngineMachineEnvironment)MachineEnvironment;

        public List<List<int>>[] SubViewReels => MultiEnvironment.MultiResponseHolder.SubViewReels;

        public List<Line>[] SubWinLines => MultiEnvironment.MultiResponseHolder.SubWinLines;

        public bool[] IsActiveEngines => MultiEnvironment.MultiResponseHolder.IsActiveEngines;

        /// <summary>
        /// Clears the environment's holder itself, not a copy.
        /// </summary>
        public void Clear() => MultiEnvironment.MultiResponseHolder.Clear();
    }
}
