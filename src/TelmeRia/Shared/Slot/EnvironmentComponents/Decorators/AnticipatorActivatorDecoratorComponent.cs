using System.Collections.Generic;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's anticipation activators of the reels.
    /// </summary>
    public class AnticipatorActivatorDecoratorComponent : EnvironmentComponent, IAnticipatorActivatorProvider
    {
        public IList<IReelAnimationActivator> AnticipatorActivator => MachineEnvironment.AnticipatorActivator;
    }
}
