using ReelsEngine;
using System.Collections.ObjectModel;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the reel configs of a multi-engine machine, one per engine.
    /// </summary>
    public class MultiEngineReelsConfigsDecoratorComponent : EnvironmentComponent, IMultiReelsConfigs
    {
        private MultiEngineMachineEnvironment MultiEnvironment => (MultiEngineMachineEnvironment)MachineEnvironment;

        public ReadOnlyCollection<IReelsConfig> ReelsConfigs => MultiEnvironment.MultiReelsConfigs;
    }
}
