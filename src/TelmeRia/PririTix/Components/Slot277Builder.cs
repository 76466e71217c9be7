/*
 * Defines the component set for a multi-engine slot with cash icons, jackpots, average-bet
 * indicators, free-spin and super-bonus modes, and Slot237-style progress bonuses.
 * AddComponentsInternal lets the base register its components, removes the common extra-win
 * components and two more shared ones, then appends this slot's own list in one chain.
 * ReplaceExtraWinComponentsWithStateMachine is not called here; extra-win behaviour comes from
 * components such as Slot277BonusExtraWinComponent in the chain.
 */
using Autofac;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot237.Progress.Component;
using TelmeRia.Slot.Slot.Slot277.AverageBet;
using TelmeRia.Slot.Slot.Slot277.Bonus;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Slot.Slot.Slot277.GoodFortune;
using TelmeRia.Slot.Slot.Slot277.Icons;
using TelmeRia.Slot.Slot.Slot277.Jackpot;
using TelmeRia.Slot.Slot.Slot277.Sound;
using TelmeRia.Slot.Slot.Slot277.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot277.SuperBonus;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Slot277BuilderModule is the type argument handed to the base; the class itself only
    /// overrides AddComponentsInternal.
    /// </summary>
    public class Slot277Builder : MultiEngineGameStateMachineIocBuilder<Slot277BuilderModule>
    {
        public Slot277Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Runs first so the three removal steps below operate on what the base registered.
            base.AddComponentsInternal();

            // The common extra-win components are removed in their own statement, before the wild
            // activator and StartBonusComponent.
            Bootstrapper.RemoveCommonExtraWinComponents();

            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveComponent<StartBonusComponent>();

            // The jackpot data provider is appended before Slot277JackpotComponent. The
            // average-bet indicator is split into an init step and an update step, and
            // AverageBetRecoveryComponent is added further down. The Slot237 progress components
            // are reused, with a restore component where Slot273Builder adds a runner.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0u)
                        .AddComponent<MultiEngineIconsDrawOrderComponent>()
                        .AddComponent<LandedIconComponent>()
                        .AddComponent<Slot277IconsCashComponent>()
                        .AddComponent<Slot203JackpotTooltipComponent>()
                        .AddComponent<Slot277JackpotDataProvider>()
                        .AddComponent<Slot277JackpotComponent>()
                        .AddComponent<Slot277ModeSwitcherComponent>()
                        .AddComponent<CustomBackgroundComponent>()
                        .AddComponent<RandomSlotSoundsComponent>()
                        .AddComponent<CompositeLandingAnimatorComponent>()
                        .AddComponent<TotalWinAnimationComponent>()
                        .AddComponent<Slot277AverageBetIndicatorInitComponent>()
                        .AddComponent<Slot277AverageBetIndicatorUpdateComponent>()
                        .AddComponent<Slot277FreeSpinsModeComponent>()
                        .AddComponent<Slot277SuperBonusPopupComponent>()
                        .AddComponent<Slot277BonusExtraWinComponent>()
                        .AddComponent<Slot237ProgressBonusEndedComponent>()
                        .AddComponent<Slot237ProgressBonusCanceledComponent>()
                        .AddComponent<Slot237ProgressBonusCompletedComponent>()
                        .AddComponent<Slot237ProgressRestoreComponent>()
                        .AddComponent<Slot277GoodFortuneComponent>()
                        .AddComponent<AverageBetRecoveryComponent>()
                        .AddComponent<PaytablePopupComponent>()
                        .AddComponent<ShowStartSlotPopupComponent>()
                        .AddComponent<Slot277SoundComponent>()
                        .AddComponent<OutOfCoinsComponent>()
                        .AddComponent<TransitionComponent>()
                        .AddComponent<StateMachineStateComponent>();
        }
    }
}
