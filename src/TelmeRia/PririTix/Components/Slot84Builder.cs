/*
 * Adjusts the state-machine base list by dropping the common wild activator. It then adds a start
 * game requestor, a respin recovery popup and a simple multiplier component. All three additions
 * go through AddComponent with no anchor, so nothing here fixes their position relative to the
 * base components.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Slot.Slot57;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot84Builder : CommonGameStateMachineBuilderNew<Slot84BuilderModule>
    {
        public Slot84Builder(SlotBootstrapper bootstrapper)
        : base(bootstrapper)
    {
    }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>()
                .AddComponent<SlotCommon.StartGameRequestorComponent>()
                .AddComponent<RespinRecoveryPopupComponent>()
                .AddComponent<SimpleMultiplierComponent>();
        }
    }
}
