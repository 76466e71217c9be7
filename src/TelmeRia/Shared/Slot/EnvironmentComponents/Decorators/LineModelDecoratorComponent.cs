using TelmeRia.Core.Lines;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's line model.
    /// </summary>
    public class LineModelDecoratorComponent : EnvironmentComponent, ILineModelProvider
    {
        public ILineModel LineModel => MachineEnvironment.LineModel;
    }
}
