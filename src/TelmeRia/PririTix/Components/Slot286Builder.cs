/*
 * Assembles Slot286 on the multi-engine state-machine base. It adds environment components, the
 * reel engine, landing and free-spin popups, a jackpot tooltip from Slot203 alongside Slot286's
 * jackpot data provider and component, a Slot237 progress set, and state-machine win popups.
 * AddComponentsInternal runs these steps in a fixed order. AddComponentProgressive is called
 * between the jackpot adds and the transition and state components.
 */
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot237.Progress.Component;
using TelmeRia.Slot.Slot.Slot286.Jackpot;
using Common = ZALVETIA.Common;

namespace TelmeRia.PririTix.Components
{
    public class Slot286Builder : MultiEngineGameStateMachineIocBuilder<Slot286BuilderModule>
    {
        public Slot286Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.AddEnvironmentComponents();

            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveComponent<StartBonusComponent>()
                        .RemoveComponent<ScaleComponent>();

            // Only the reel engine add takes the argument 0. The Slot203 jackpot tooltip is placed
            // just before Slot286's own jackpot data provider and jackpot component.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                        .AddComponent<LandedIconComponent>()
                        .AddComponent<CompositeLandingAnimatorComponent>()
                        .AddComponent<FreeSpinStartPopupComponent>()
                        .AddComponent<FreeSpinsEndPopupComponent>()
                        .AddComponent<PaytablePopupComponent>()
                        .AddComponent<Slot203JackpotTooltipComponent>()
                        .AddComponent<Slot286JackpotDataProviderComponent>()
                        .AddComponent<Slot286JackpotComponent>();

            // The progress components go in after the jackpot components and before
            // TransitionComponent and StateMachineStateComponent; moving this call changes that
            // order.
            AddComponentProgressive();

            Bootstrapper.AddComponent<TransitionComponent>()
                        .AddComponent<StateMachineStateComponent>();

            // Must precede the ReplaceComponent calls, because it anchors on MegaWinComponent,
            // which the second replacement swaps out.
            Bootstrapper.InsertBefore<StateMachineShowExtraWinPopupComponent<Common.UI.UserInterface.Popups.ExtraWin.SuperWin.SuperWinPopup>, MegaWinComponent>();

            Bootstrapper.ReplaceComponent<BigWinComponent, StateMachineShowExtraWinPopupComponent<Common.UI.UserInterface.Popups.ExtraWin.BigWin.BigWinPopup>>()
                                .ReplaceComponent<MegaWinComponent, StateMachineShowExtraWinPopupComponent<Common.UI.UserInterface.Popups.ExtraWin.MegaWin.MegaWinPopup>>();
        }

        /// <summary>
        /// Appends the five Slot237 progress components: runner, restore, and the bonus completed,
        /// canceled and ended handlers. It is called once, from AddComponentsInternal.
        /// </summary>
        private void AddComponentProgressive()
        {
            Bootstrapper.AddComponent<Slot237ProgressRunnerComponent>()
                        .AddComponent<Slot237ProgressRestoreComponent>()
                        .AddComponent<Slot237ProgressBonusCompletedComponent>()
                        .AddComponent<Slot237ProgressBonusCanceledComponent>()
                        .AddComponent<Slot237ProgressBonusEndedComponent>();
        }
    }
}
