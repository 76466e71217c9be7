/*
 * Configures Slot159 on the dynamic state-machine builder by editing the component list the base
 * produces. It drops the common wild activator and orders the footer before its sound. It adds
 * landing components after ScaleComponent and a start popup after the popup event sender.
 */
using TelmeRia.Core.Lines;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot159.BigMegaWin;
using TelmeRia.Slot.Slot.Slot159.Collect;
using TelmeRia.Slot.Slot.Slot159.Towers;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot159Builder : DynamicGameStateMachineIocBuilder<TelmeRia.Slot.BootstrapperModules.Slot159BuilderModule>
    {
        public Slot159Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            // The chain after ReelsTouchAreaComponent runs collect, towers and jackpot locker. The
            // existing BigWin and MegaWin components are then moved behind it, so the win
            // celebrations come after the Slot159 feature components.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<StartSlotPopupComponent, PopupEventSenderComponent>()
                .InsertAfter<Slot159CollectComponent, ReelsTouchAreaComponent>()
                .InsertAfter<Slot159TowersComponent, Slot159CollectComponent>()
                .InsertAfter<Slot159JackpotLocker, Slot159TowersComponent>()
                .MoveAfter<BigWinComponent, Slot159JackpotLocker>()
                .MoveAfter<MegaWinComponent, BigWinComponent>();
        }
    }
}
