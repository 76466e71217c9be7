/*
 * Sets up the component list for the Slot124 game. The inherited dynamic state-machine builder
 * fills the list first. This override then removes the common wild activator, reorders the footer,
 * and adds Slot124 nudging, draw-order, sound and win-animation components.
 */
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot124Builder : DynamicGameStateMachineIocBuilder<Slot124BuilderModule>
    {
        public Slot124Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
            // Both nudging components anchor on FooterComponent, which the line above has just
            // moved ahead of FooterSoundComponent, so their position follows from where the footer
            // now sits.
            Bootstrapper.InsertBefore<Slot124OrdinaryNudgingComponent, FooterComponent>()
                .InsertBefore<Slot124FreeSpinsNudgingComponent, FooterComponent>();
            Bootstrapper
                .InsertAfter<DefaultIconsDrawOrderComponent, PopupEventSenderComponent>()
                .AddComponent<CustomAnticipatorsReelSoundModelComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<WelcomeSoundComponent>();
        }
    }
}
