/*
 * Builds the component set for a multi-engine slot game with cash chips, sticky icons, feature
 * bets and a slot switcher on top of the base builder. After the base call it removes the wild
 * activator and free double XP components. Four inserts then place components relative to existing
 * ones, two of them in a linked chain. Next it appends the game's own components, including a
 * state-machine free double XP component and the jackpot data provider and jackpot components. It
 * ends by swapping the extra-win components for state-machine versions typed on SpinResponse.
 */
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.RespinsSlot.EventSenders;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot269.Chips;
using TelmeRia.Slot.Slot.Slot269.FeatureBet;
using TelmeRia.Slot.Slot.Slot269.Jackpot;
using TelmeRia.Slot.Slot.Slot269.Sticky;
using TelmeRia.Slot.Slot.Slot269.SlotSwitcher;

namespace TelmeRia.PririTix.Components
{
    public class Slot269Builder : MultiEngineGameStateMachineIocBuilder<Slot269BuilderModule>
    {
        public Slot269Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // This runs first so the removals and inserts below find the components the base
            // registered.
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveComponent<FreeDoubleXpComponent>()
                        ;

            // This line and the landing-animator insert two lines down are linked: landed-icon
            // goes after scale, then the animator is anchored on landed-icon, so this one must
            // stay ahead.
            Bootstrapper.InsertAfter<LandedIconComponent, ScaleComponent>();
            // The start-slot popup component is placed right after the popup event sender rather
            // than appended to the end.
            Bootstrapper.InsertAfter<StartSlotPopupComponent, PopupEventSenderComponent>();
            Bootstrapper.InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>();
            
            // The reel engine is inserted after the ReelEngineComponentBase anchor instead of
            // being appended with an index, as the other multi-engine builders do.
            Bootstrapper.InsertAfter<Slot218MultiEngineDefaultReelEngineComponent, ReelEngineComponentBase>();
            
            // Each AddComponent returns the bootstrapper, so these register in the order written;
            // the jackpot data provider is added just before the jackpot component.
            Bootstrapper.AddComponent<Slot253EventSender>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<Slot269CashIconsComponent>()
                .AddComponent<Slot269FeatureBetComponent>()
                .AddComponent<Slot253RespinPanelComponent>()
                .AddComponent<Slot269StickyIconsComponent>()
                .AddComponent<Slot269SlotSwitcherComponent>()
                .AddComponent<Slot269JackpotDataProvider>()
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<FreeDoubleXpStmComponent>()
                                                    .AddComponent<Slot269JackpotComponent>()
                                                    .AddComponent<InfoTooltipComponent>()
                                                    .AddComponent<TransitionComponent>()
                ;
            
            // This comes last, so the replacement sees every component added and inserted above.
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse>();
        }
    }
}
