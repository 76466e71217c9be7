/*
 * Builds on the state-machine builder: after the whole parent chain has registered its components,
 * it takes out the base action-plan builder and adds the regular-spin, bonus, scatter and
 * free-spin animation components in that order.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix.Components;

namespace TelmeRia.Shared.PririTix.Components
{
    public class DynamicGameStateMachineIocBuilder<T> : CommonGameStateMachineBuilderNew<T>
        where T : DynamicGameStateMachineBuilderModule, new()
    {
        public DynamicGameStateMachineIocBuilder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // This runs after base.AddComponentsInternal, so the registration being removed is
            // already there when it is removed.
            Bootstrapper.RemoveComponent<BaseActionPlanBuilderComponent>();

            Bootstrapper
                .AddComponent<RegularSpinAnimationComponent>()
                .AddComponent<BonusAnimationComponent>()
                .AddComponent<ScatterAnimationComponent>()
                .AddComponent<FreeSpinAnimationComponent>();
        }
    }
}
