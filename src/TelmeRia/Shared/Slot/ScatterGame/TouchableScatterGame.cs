using TelmeRia.Shared.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.ScatterGame
{
    /// <summary>
    /// Scatter game whose pick is made by touching its scene: the subclass reports the touched item through
    /// RaiseScatterSelected; the result is played by the executor's win element.
    /// </summary>
    public abstract class TouchableScatterGame : AbstractScatterGame
    {
        protected TouchableScatterGame(MachineEnvironment environment)
            : base(environment)
        {
        }

        protected override string GetScatterRunName()
        {
            return SCATTER_RUN;
        }
    }
}
