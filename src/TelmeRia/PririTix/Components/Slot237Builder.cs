/*
 * Configures the Slot237 multi-engine component set on top of the list the base builder produces.
 * After the base call it adds an out-of-coins component and strips wild activation, popup events,
 * line rendering and the common extra-win components. It then reinserts extra-win handling after
 * ScaleComponent and swaps two components for other variants. Next it appends slot-specific
 * progress, jackpot and popup components, and finally places the jackpot and progress runner ahead
 * of ExtraWinAfterBonusComponent. Later steps anchor on types that earlier steps insert, so the
 * order of the blocks is part of the behaviour.
 */
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot237;
using TelmeRia.Slot.Slot.Slot237.Jackpot;
using TelmeRia.Slot.Slot.Slot237.KeyIndicator;
using TelmeRia.Slot.Slot.Slot237.Progress.Component;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;

namespace TelmeRia.PririTix.Components
{
    public class Slot237Builder : MultiEngineGameStateMachineIocBuilder<Slot237BuilderModule>
    {
        public Slot237Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper.AddComponent<OutOfCoinsComponent>();

            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<PopupEventSenderComponent>()
                .RemoveComponent<LineRendererComponent>();

            // Clears the shared extra-win set so that the two extra-win components can be placed
            // at an explicit position below.
            Bootstrapper.RemoveCommonExtraWinComponents();
            
            // Both inserts use ScaleComponent as their anchor, so their order relative to each
            // other depends on how InsertAfter handles an anchor that already has a follower.
            Bootstrapper
                .InsertAfter<ExtraWinComponent, ScaleComponent>()
                .InsertAfter<ExtraWinAfterBonusComponent, ScaleComponent>();

            Bootstrapper
                .ReplaceComponent<RateUsComponent, NewRateUsComponent>()
                .ReplaceComponent<FreeDoubleXpComponent, ShowFreeDoubleXpComponent>();

            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<Slot237TotalWinAnimationComponent>()
                .AddComponent<AlternativeAutoSpinsSoundComponent>()
                .AddComponent<MultiEngineIconsDrawOrderComponent>()
                .AddComponent<Slot237GoodFortuneComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot237KeyProgressionIndicatorComponent>()
                .AddComponent<Slot237ProgressRestoreComponent>()
                .AddComponent<Slot237ProgressBonusCompletedComponent>()
                .AddComponent<Slot237ProgressBonusCanceledComponent>()
                .AddComponent<Slot237ProgressBonusEndedComponent>()
                .AddComponent<FreeSpinStartPopupComponent>()
                .AddComponent<FreeSpinsEndPopupComponent>()
                .AddComponent<PaytablePopupComponent>();

            // Both inserts anchor on ExtraWinAfterBonusComponent, which the block after
            // RemoveCommonExtraWinComponents inserts, so this block has to stay after that one.
            Bootstrapper
                .InsertBefore<Slot237JackpotComponent, ExtraWinAfterBonusComponent>()
                .InsertBefore<Slot237ProgressRunnerComponent, ExtraWinAfterBonusComponent>();
        }
    }
}
