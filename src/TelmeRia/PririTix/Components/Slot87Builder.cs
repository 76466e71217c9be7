/*
 * Makes two edits to the state-machine base list: it removes the common wild activator and adds
 * StartSlotAnimationV3Component. The addition names no anchor, so nothing in this builder fixes
 * where that component lands.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Components.StartSlot;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;

    public class Slot87Builder : CommonGameStateMachineBuilderNew<Slot87BuilderModule>
    {
        public Slot87Builder(SlotBootstrapper bootstrapper)
        : base(bootstrapper)
    {
    }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>()
                .AddComponent<StartSlotAnimationV3Component>();
        }
    }
}
