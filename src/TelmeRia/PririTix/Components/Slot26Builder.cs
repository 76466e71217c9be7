/*
 * Builds the component set for a slot game on the common components builder. It lets the base
 * register first, then removes the wild activator and adds a pick-icon scatter game component; it
 * makes no state-machine replacement.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot48;

namespace TelmeRia.PririTix.Components
{
    public class Slot26Builder : CommonComponentsBuilderNew<Slot26BuilderModule>
    {
        public Slot26Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        /// <inheritdoc />
        protected override void AddComponentsInternal()
        {
            // The removal in the chain below depends on this base registration having run first.
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .AddComponent<PickIconScatterGameComponent>()
                ;
        }
    }
}
