/*
 * Builds on CommonGameStateMachineBuilderNew and layers the JekyllsJackpot components onto the
 * base list. The common wild activator is removed and the footer is put ahead of its sound
 * component. Fast cash, welcome sound and icon draw order components are then chained after
 * PopupEventSenderComponent.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Slot.Slot77;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using Footer = TelmeRia.Slot.Footer;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot77Builder : CommonGameStateMachineBuilderNew<Slot77BuilderModule>
    {
        public Slot77Builder(SlotBootstrapper bootstrapper)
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
                .InsertAfter<JekyllsJackpotFastCashComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .InsertAfter<SlotCommon.WelcomeSoundComponent, JekyllsJackpotFastCashComponent>()
                .InsertAfter<JekyllsJackpotIconsDrawOrderComponent, SlotCommon.WelcomeSoundComponent>()
                .InsertAfter<JekyllsJackpotIconModelComponent, EnvironmentComponents.DefaultIconModelComponent>();
        }
    }
}
