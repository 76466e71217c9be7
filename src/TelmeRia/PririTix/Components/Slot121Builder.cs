/*
 * Adjusts the common state machine list for Slot121. It removes the wild activator, moves the
 * footer ahead of its sound component, inserts three components at anchored spots and adds the
 * welcome sound without an anchor.
 */
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Footer;

namespace TelmeRia.PririTix.Components
{
    public class Slot121Builder : CommonGameStateMachineBuilderNew<Slot121BuilderModule>
    {
        public Slot121Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>();

            Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
            // The draw order hangs off PopupEventSenderComponent, while the other two form a chain
            // after ReelsTouchAreaComponent.
            Bootstrapper
                .InsertAfter<DefaultIconsDrawOrderComponent, PopupEventSenderComponent>()
                .InsertAfter<TotalWinAnimationComponent, ReelsTouchAreaComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, TotalWinAnimationComponent>();
            Bootstrapper
                .AddComponent<WelcomeSoundComponent>();
        }
    }
}
