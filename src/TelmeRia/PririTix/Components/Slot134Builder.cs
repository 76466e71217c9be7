/*
 * Configures Slot134 on the dynamic state-machine builder. It keeps the inherited list except for
 * the common wild activator and moves the footer before its sound component. It then inserts
 * Slot134 wild, jackpot, wheel-of-fortune, collectible and sound components. Slot134 also uses
 * Slot113AnticipatorIconComponent from another game's namespace.
 */
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot113;
using TelmeRia.Slot.Slot.Slot134;
using TelmeRia.Slot.Slot.Slot134.Collectible;
using TelmeRia.Slot.Slot.Slot134.Jackpot;
using TelmeRia.Slot.Slot.Slot134.Scatter;
using TelmeRia.Slot.Slot.Slot134.StickyWild;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot134Builder : DynamicGameStateMachineIocBuilder<Slot134BuilderModule>
    {
        public Slot134Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
            // The inserts form three chains, starting after ScaleComponent, after
            // PopupEventSenderComponent and after ReelsTouchAreaComponent. Within each chain every
            // call anchors on the component the previous call placed, so the calls must keep this
            // order, or a later anchor may not yet be in the list.
            Bootstrapper
                .InsertAfter<Slot134SubstituteWildComponent, ScaleComponent>()
                .InsertAfter<Slot134JackpotComponent, Slot134SubstituteWildComponent>()
                .InsertAfter<TotalWinAnimationComponent, PopupEventSenderComponent>()
                .InsertAfter<StartSlotPopupComponent, TotalWinAnimationComponent>()
                .InsertAfter<Slot134WheelOfFortuneComponent, ReelsTouchAreaComponent>()
                .InsertAfter<CustomAnticipatorsReelSoundModelComponent, Slot134WheelOfFortuneComponent>()
                .InsertAfter<Slot113AnticipatorIconComponent, CustomAnticipatorsReelSoundModelComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, Slot113AnticipatorIconComponent>()
                .InsertAfter<StickyIconsDrawOrderComponent, AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<Slot134CollectibleComponent, StickyIconsDrawOrderComponent>()
                .InsertAfter<Slot134StickyWildComponent, Slot134CollectibleComponent>()
                .InsertAfter<RandomSlotSoundsComponent, Slot134StickyWildComponent>();
        }
    }
}
