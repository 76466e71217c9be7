using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the game configs of a multi-engine machine, one per engine.
    /// </summary>
    public class MultiGameConfigDecoratorComponent : EnvironmentComponent, IMultiGameConfig
    {
        private MultiEngineMachineEnvironment MultiEnvironment => (MultiEngineMachineEnvironment)MachineEnvironment;

        public IReadOnlyList<IGameConfig> GameConfigs => MultiEnvironment.MultiGameConfigs;
    }
}
