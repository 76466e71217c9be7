/*
 * Configures the Slot245 multi-engine component set through a fixed sequence of edits on
 * Bootstrapper after the base call. It removes the wild activator, inserts the reel engine, start
 * popup and landing components at anchored positions, and appends jackpot, respin, cash icon and
 * state-machine components. It then moves the win-level experience components after the sticky
 * draw-order component and drops FreeDoubleXpComponent. Last, it converts the big and mega win
 * components to state-machine popups, with a super win popup placed ahead of them. Several steps
 * anchor on types placed by earlier steps.
 */
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot178;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot245Builder : MultiEngineGameStateMachineIocBuilder<Slot245BuilderModule>
    {
        public Slot245Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>();

            // The last insert anchors on LandedIconComponent, which the insert just before it
            // places in the same chain.
            Bootstrapper
                .InsertAfter<Slot218MultiEngineDefaultReelEngineComponent, Shared.Slot.EnvironmentComponents.ReelEngineComponentBase>()
                .InsertAfter<StartSlotPopupComponent, PopupEventSenderComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>();

            // FreeDoubleXpStmComponent is added here, while FreeDoubleXpComponent is removed
            // further down.
            Bootstrapper
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<TotalWinAnimationComponentNew>()
                .AddComponent<MultiEngineStickyIconsDrawOrderComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<Slot124OrdinaryNudgingComponent>()
                .AddComponent<CashIconsComponent<Slot178IconsValueProvider>>()
                .AddComponent<Slot245JackpotDataProvider>()
                .AddComponent<Slot245JackpotComponent>()
                .AddComponent<InfoTooltipComponent>()
                .AddComponent<Slot245RespinCounterPanelComponent>()
                .AddComponent<Slot245ReSpinCollapsingWinAmountComponent>()
                .AddComponent<TransitionComponent>()
                .AddComponent<StateMachineStateComponent>()
                .AddComponent<FreeDoubleXpStmComponent>();

            // This runs after the add block because its anchor,
            // MultiEngineStickyIconsDrawOrderComponent, is added in that block.
            Bootstrapper.MoveWinLevelExpComponentsAfter<MultiEngineStickyIconsDrawOrderComponent>();

            Bootstrapper
                .RemoveComponent<Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent>();

            // This anchors on MegaWinComponent, so it must run before the replacement below swaps
            // that type for the state-machine mega win popup.
            Bootstrapper
                .InsertBefore<Shared.Popups.MegaWin.StateMachine.StateMachineShowExtraWinPopupComponent<ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.SuperWin.SuperWinPopup>,
                    MegaWinComponent>();

            Bootstrapper
                .ReplaceComponent<BigWinComponent,
                    Shared.Popups.MegaWin.StateMachine.StateMachineShowExtraWinPopupComponent<
                        ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin.BigWinPopup>>()
                .ReplaceComponent<MegaWinComponent,
                    Shared.Popups.MegaWin.StateMachine.StateMachineShowExtraWinPopupComponent<
                        ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin.MegaWinPopup>>();
        }
    }
}
