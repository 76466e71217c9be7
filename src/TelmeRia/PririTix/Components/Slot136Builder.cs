/*
 * Configures Slot136 on the dynamic state-machine builder. The common wild activator is removed
 * and DeinitializeIconsVideoComponent goes before FooterSoundComponent. Sound, free-spins
 * background, big-video and bonus animation components are then added.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BigVideoActions;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot136Builder : DynamicGameStateMachineIocBuilder<Slot136BuilderModule>
    {
        public Slot136Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

            // Unlike most of these builders, Slot136 does not move FooterComponent ahead of
            // FooterSoundComponent, so the video deinitializer is anchored on the sound
            // component's inherited position.
            Bootstrapper
                .InsertBefore<DeinitializeIconsVideoComponent, FooterSoundComponent>();
            Bootstrapper
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<WelcomeSoundComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<AdditionalFreeSpinsBgComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<BigVideoActivatorComponent>()
                .AddComponent<BonusAnimationComponent>();
        }
    }
}
