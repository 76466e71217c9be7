/*
 * Removes the common wild activator, reorders the footer area and adds the MermaidFantasy
 * components to the state-machine base list. The footer sound is moved behind the footer and the
 * configured span reels go after the footer. BetManagerComponent is moved behind the footer sound.
 */
namespace TelmeRia.PririTix.Components
{
    using TelmeRia.Slot;
    using TelmeRia.Slot.BootstrapperModules;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Slot.Slot90;
    using TelmeRia.Shared.PririTix.Components;
    using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
    using Footer = TelmeRia.Slot.Footer;
    using SlotCommon = TelmeRia.Slot.SlotCommon;

    public class Slot90Builder : CommonGameStateMachineBuilderNew<Slot90BuilderModule>
    {
        public Slot90Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            this.Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();

            this.Bootstrapper
                .MoveAfter<Footer.FooterSoundComponent, Footer.FooterComponent>()
                .InsertAfter<MermaidFantasyConfiguredSpanReelsComponent, Footer.FooterComponent>()
                .MoveAfter<BetManagerComponent, Footer.FooterSoundComponent>()
                .InsertAfter<SlotCommon.DefaultIconsDrawOrderComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .InsertAfter<MermaidFantasyWildsAnimationComponent, SlotCommon.DefaultIconsDrawOrderComponent>()
                .InsertAfter<RhombusSlotTouchHookComponent, MermaidFantasyWildsAnimationComponent>()
                .InsertAfter<SlotCommon.WelcomeSoundComponent, RhombusSlotTouchHookComponent>();
        }
    }
}
