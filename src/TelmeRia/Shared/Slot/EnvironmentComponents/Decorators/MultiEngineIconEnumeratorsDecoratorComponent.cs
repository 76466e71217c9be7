using ReelsEngine;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the icon enumerators of a multi-engine machine, one per engine.
    /// </summary>
    public class MultiEngineIconEnumeratorsDecoratorComponent : EnvironmentComponent, IMultiEngineIconEnumerators
    {
        private MultiEngineMachineEnvironment MultiEnvironment => (MultiEngineMachineEnvironment)MachineEnvironment;

        public IReadOnlyList<IIconEnumerator> IconEnumerators => MultiEnvironment.MultIconEnumerators;
    }
}
