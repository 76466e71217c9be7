/*
 * Turns the Slot137Builder component set into Slot287's. It adds Slot287 and Slot204 sticky,
 * giant, cash, panel and jackpot components, reorders two sticky-icon components, and then removes
 * the Slot137 versions those stand in for, along with ExtraWinComponent. Respin restore and sound
 * components are appended last.
 */
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using TelmeRia.Slot.Slot.Slot204.Icon;
using TelmeRia.Slot.Slot.Slot204.Icon.Sticky;
using TelmeRia.Slot.Slot.Slot204.Icon.Sticky.Control;
using TelmeRia.Slot.Slot.Slot287.FreeSpins;
using TelmeRia.Slot.Slot.Slot287.Jackpot;
using TelmeRia.Slot.Slot.Slot287.Progress;
using TelmeRia.Slot.Slot.Slot287.ReSpins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot287Builder : Slot137Builder<Slot287BuilderModule>
    {
        public Slot287Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // These are added before the Slot137 counterparts are removed, because the MoveBefore
            // calls below use Slot137StickyIconComponent as their anchor.
            Bootstrapper.AddComponent<Slot204OverlayStickyIconComponent<Slot204RegularStickyIconControl>>()
                        .AddComponent<Slot287GiantStickyIconComponent>()
                        .AddComponent<Slot287FreeSpinsPanelComponent>()
                        .AddComponent<Slot287ProgressPanelComponent>()
                        .AddComponent<Slot204DimmedIconsComponent>()
                        .AddComponent<Slot287StickyIconComponent>()
                        .AddComponent<Slot287IconsCashComponent>()
                        .AddComponent<Slot287GiantIconComponent>()
                        .AddComponent<Slot287JackpotComponent>();

            // No argument is passed to this reel engine add, whereas the Slot283, Slot286 and
            // Slot290 builders pass 0.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>()
                        .AddComponent<StateMachineStateComponent>()
                        .AddComponent<TransitionComponent>();
            // Both moves must run while Slot137StickyIconComponent is still registered, since the
            // removal chain right after drops it.
            Bootstrapper.MoveBefore<Slot204OverlayStickyIconComponent<Slot204RegularStickyIconControl>, Slot137StickyIconComponent>();
            Bootstrapper.MoveBefore<Slot287GiantStickyIconComponent, Slot137StickyIconComponent>();

            // The Slot137 jackpot tooltip, sticky-icon, cash and jackpot components give way to
            // the Slot287 and Slot204 ones added above. ExtraWinComponent is removed without a
            // counterpart added in this builder.
            Bootstrapper.RemoveComponent<Slot137JackpotTooltipComponent>()
                        .RemoveComponent<Slot137StickyIconComponent>()
                        .RemoveComponent<Slot137IconsCashComponent>()
                        .RemoveComponent<Slot137JackpotComponent>()
                        .RemoveComponent<ExtraWinComponent>();

            // Respin restore is Slot287's own component, while the random-sounds component is
            // borrowed from Slot199.
            Bootstrapper.AddComponent<Slot287RespinsRestoreComponent>()
                        .AddComponent<Slot199RandomSlotSoundsComponent>()
                        .AddComponent<WelcomeSoundComponent>();

        }
    }
}
