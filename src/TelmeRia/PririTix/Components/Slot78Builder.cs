/*
 * Swaps the non-generic action plan builder for one closed over ExpandingWildActionPlanBuilder and
 * adds icon draw order and start animation components. All three are added with AddComponent, so
 * no anchor fixes their position here. The common wild activator is left in place.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Slot.Slot78;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot78Builder : CommonGameStateMachineBuilderNew<Slot78BuilderModule>
    {
        public Slot78Builder(SlotBootstrapper bootstrapper)
        : base(bootstrapper)
    {
    }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.BaseActionPlanBuilderComponent>()
                .AddComponent<Slot78IconsDrawOrderComponent>()
                .AddComponent<EnvironmentComponents.BaseActionPlanBuilderComponent<EnvironmentComponents.ExpandingWildActionPlanBuilder>>()
                .AddComponent<SlotCommon.StartSlotAnimationComponent>();
        }
    }
}
