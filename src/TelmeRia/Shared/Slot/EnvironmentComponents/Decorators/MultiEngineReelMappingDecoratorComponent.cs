using System.Collections.Generic;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the reel mappings of a multi-engine machine: where the reels of each engine lie on the whole view.
    /// </summary>
    public class MultiEngineReelMappingDecoratorComponent : EnvironmentComponent, IMultiEngineReelMapping
    {
        private MultiEngineMachineEnvironment MultiEnvironment => (MultiEngineMachineEnvironment)MachineEnvironment;

        public IReadOnlyList<MultiEngineReelMapping> ReelMappings => MultiEnvironment.ReelMappings;
    }
}
