/*
 * Reuses the JekyllsJackpot components from the Slot77 namespace on the state-machine base. The
 * common wild activator is removed and the footer goes before its sound component. The icon model
 * is inserted after DefaultIconModelComponent, and fast cash, welcome sound and icon draw order
 * follow PopupEventSenderComponent as a chain.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Slot.Slot77;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using Footer = TelmeRia.Slot.Footer;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot89Builder : CommonGameStateMachineBuilderNew<Slot89BuilderModule>
    {
        private JekyllsJackpotGraphicsSlotParams _parameters;

        public Slot89Builder(SlotBootstrapper bootstrapper)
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
                .InsertAfter<JekyllsJackpotIconModelComponent, EnvironmentComponents.DefaultIconModelComponent>()
                .InsertAfter<JekyllsJackpotFastCashComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .InsertAfter<SlotCommon.WelcomeSoundComponent, JekyllsJackpotFastCashComponent>()
                .InsertAfter<JekyllsJackpotIconsDrawOrderComponent, SlotCommon.WelcomeSoundComponent>();
        }
    }
}
