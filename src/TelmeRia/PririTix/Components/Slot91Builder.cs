/*
 * Adds an extra wild component, StartSlotAnimationV3Component, the default icons draw order and
 * Slot91ActionPlanBuilderComponent to the state-machine base list without anchors. It then removes
 * the common wild activator.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Components.StartSlot;
    using TelmeRia.Slot.Slot.Slot91;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot91Builder : CommonGameStateMachineBuilderNew<Slot91BuilderModule>
    {
        public Slot91Builder(SlotBootstrapper bootstrapper)
        : base(bootstrapper)
    {
    }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .AddComponent<Slot91ExtraWildComponent>()
                .AddComponent<StartSlotAnimationV3Component>()
                .AddComponent<SlotCommon.DefaultIconsDrawOrderComponent>()
                .AddComponent<Slot91ActionPlanBuilderComponent>();

            // This removal comes after the additions, and none of the added types is the one
            // removed here.
            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();
        }
    }
}
