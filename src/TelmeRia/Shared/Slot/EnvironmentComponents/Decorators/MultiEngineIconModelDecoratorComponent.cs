using ReelsEngine;
using System.Collections.ObjectModel;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the icon models of a multi-engine machine, one per engine.
    /// </summary>
    public class MultiEngineIconModelDecoratorComponent : EnvironmentComponent, IMultiIconModel
    {
        private MultiEngineMachineEnvironment MultiEnvironment => (MultiEngineMachineEnvironment)MachineEnvironment;

        public ReadOnlyCollection<IIconModel> IconModels => MultiEnvironment.MultiIconModels;
    }
}
