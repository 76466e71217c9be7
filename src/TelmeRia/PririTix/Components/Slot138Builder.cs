/*
 * Configures Slot138 on the dynamic state-machine builder. The common wild activator is removed
 * and the footer is moved before its sound component. Landing animators, a free-spin panel, sounds
 * and Slot138 wild and progress components are then inserted. Slot138 inserts its own
 * Slot138TotalWinAnimationComponent rather than the shared TotalWinAnimationComponent that the
 * other builders here add.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot138;
using TelmeRia.Slot.Slot.Slot138.Progressive;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot138Builder : DynamicGameStateMachineIocBuilder<Slot138BuilderModule>
    {
        public Slot138Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

            Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
            // LandedIconComponent starts one chain after ScaleComponent. From
            // ReelsTouchAreaComponent on, each insert anchors on the one before it, so the sounds,
            // the wild components and Slot138TotalWinAnimationComponent must be inserted in this
            // order.
            Bootstrapper
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot138FreeSpinPanelComponent, PopupEventSenderComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, ReelsTouchAreaComponent>()
                .InsertAfter<WelcomeSoundComponent, AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<RandomSlotSoundsComponent, WelcomeSoundComponent>()
                .InsertAfter<Slot138SubstituteProgressIconsComponent, RandomSlotSoundsComponent>()
                .InsertAfter<Slot138SubstituteWildComponent, Slot138SubstituteProgressIconsComponent>()
                .InsertAfter<Slot138FlyWildMultiplierComponent, Slot138SubstituteWildComponent>()
                .InsertAfter<Slot138TotalWinAnimationComponent, Slot138FlyWildMultiplierComponent>();
        }
    }
}
