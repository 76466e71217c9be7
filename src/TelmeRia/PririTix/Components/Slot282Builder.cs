/*
 * Configures a multi-engine state-machine slot with a puzzle progress panel and mode switching.
 * After the base call, common extra wins and the wild activator are removed and
 * FreeDoubleXpComponent is swapped for its state-machine version. This slot's reel engine, mode,
 * puzzle, landing, sound, popup and transition components are then appended.
 */
using Autofac;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot282.FreeSpins;
using TelmeRia.Slot.Slot.Slot282.Puzzle;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot282Builder : MultiEngineGameStateMachineIocBuilder<Slot282BuilderModule>
    {
        public Slot282Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // Stands alone before the chained removal and replacement, so common extra-win
            // components are removed before the wild activator.
            Bootstrapper.RemoveCommonExtraWinComponents();

            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .ReplaceComponent<FreeDoubleXpComponent, FreeDoubleXpStmComponent>();

            // Extra-win and progress-bonus-end handling comes from the two Slot282 listener
            // components appended here, and no ReplaceExtraWinComponentsWithStateMachine call
            // follows.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0u)
                        .AddComponent<Slot282SlotModeSwitcherComponent>()
                        .AddComponent<Slot282BonusExtraWinEventListenerComponent>()
                        .AddComponent<Slot282PuzzleProgressPanelComponent>()
                        .AddComponent<Slot282EndProgressBonusListenerComponent>()
                        .AddComponent<OutOfCoinsComponent>()
                        .AddComponent<LandedIconComponent>()
                        .AddComponent<RandomSlotSoundsComponent>()
                        .AddComponent<CompositeLandingAnimatorComponent>()
                        .AddComponent<AlternativeAutoSpinsSoundComponent>()
                        .AddComponent<ShowStartSlotPopupComponent>()
                        .AddComponent<Slot203JackpotTooltipComponent>()
                        .AddComponent<PaytablePopupComponent>()
                        .AddComponent<TransitionComponent>()
                        .AddComponent<StateMachineStateComponent>();
        }
    }
}
