/*
 * Shapes the state-machine base list for this slot. The common wild activator is dropped and the
 * footer is put before its sound component. Five Slot83 and shared components go after
 * PopupEventSenderComponent, the start animation follows the action plan builder, and a praise
 * component is added at the end.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Components.StartSlot;
    using TelmeRia.Slot.Slot.Slot83;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using Footer = TelmeRia.Slot.Footer;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot83Builder : CommonGameStateMachineBuilderNew<Slot83BuilderModule>
    {
        public Slot83Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();

            this.Bootstrapper
                .MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();

            this.Bootstrapper
                .InsertAfter<Slot83IconsCloningComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .InsertAfter<SlotCommon.AlternativeCustomFreeSpinsBgSoundComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .InsertAfter<SlotCommon.DefaultIconsDrawOrderComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .InsertAfter<Slot83ReelStopedComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .InsertAfter<Slot83ScatterGameSelectorComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .InsertAfter<StartSlotAnimationV3Component, EnvironmentComponents.BaseActionPlanBuilderComponent>();

            this.Bootstrapper
                .AddComponent<Slot.Slot.Slot83.Praise.Slot83PraiseComponent>();
        }
    }
}
