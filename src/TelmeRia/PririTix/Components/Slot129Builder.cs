/*
 * Sets up Slot129's components after the dynamic state-machine base fills the list. The common
 * wild and anticipator activators are removed and the footer is put before its sound component.
 * Landing animators are placed after ScaleComponent, and sticky-wild, progress-panel, sound and
 * win-animation components are appended.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot129.ProgressPanel;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot129Builder : DynamicGameStateMachineIocBuilder<Slot129BuilderModule>
    {
        public Slot129Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<AnticipatorsActivatorComponent>();

            // CompositeLandingAnimatorComponent and LandedIconComponent both anchor on
            // ScaleComponent, so their order relative to each other depends on the order of these
            // two calls. MoveAnimationsAfter runs last so that WelcomeSoundComponent, its anchor,
            // has already been added.
            Bootstrapper
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, ScaleComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<StickyIconsDrawOrderComponent>()
                .AddComponent<Slot129StickyWildComponent>()
                .AddComponent<Slot129ProgressPanelComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<WelcomeSoundComponent>()
                .MoveAnimationsAfter<WelcomeSoundComponent>();
        }
    }
}
