/*
 * Removes the common wild activator and the non-generic action plan builder. It adds a
 * BaseActionPlanBuilderComponent closed over RhinoActionPlanBuilder, the Rhino icon update and
 * draw order components, a start popup and the no-win-lines tooltip.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Slot.Slot79;
    using TelmeRia.Slot.NoWinLineTooltips;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot79Builder : CommonGameStateMachineBuilderNew<Slot79BuilderModule>
    {
        public Slot79Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>()
                .RemoveComponent<EnvironmentComponents.BaseActionPlanBuilderComponent>()
                .AddComponent<EnvironmentComponents.BaseActionPlanBuilderComponent<RhinoActionPlanBuilder>>()
                .AddComponent<RhinoDynamicIconUpdateComponent>()
                .AddComponent<SlotCommon.StartSlotPopupComponent>()
                .AddComponent<NoWinLinesTooltipComponent>()
                .AddComponent<RhinoDrawOrderComponent>();
        }
    }
}
