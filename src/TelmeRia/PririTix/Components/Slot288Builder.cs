/*
 * Builds Slot288 on the multi-engine state-machine base. It removes three common activator and
 * sender components, inserts reel engine, start popup, landed-icon and landing-animator components
 * at positions relative to existing ones, and appends background, sound, anticipation, cash-icon,
 * jackpot, respin and expanded-icon components drawn largely from Slots 178, 218 and 245. It then
 * moves the win-level experience components behind the sticky-icon draw-order component. Finally,
 * it swaps the free-double-XP and big-, mega- and super-win components for state-machine versions,
 * with several steps relying on anchors set by earlier ones.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.RespinsSlot.EventSenders;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot178;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Components;
using TelmeRia.Slot.Slot.Slot288.Modules;
using TelmeRia.Slot.Slot.Slot288.Sound;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using Common = ZALVETIA.Common;

namespace TelmeRia.PririTix.Components
{
    public class Slot288Builder : MultiEngineGameStateMachineIocBuilder<Slot288BuilderModule>
    {
        public Slot288Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // AnticipatorsActivatorComponent is removed here, while the decorator and multi-engine
            // anticipator activators and AnticipationComponent are added in the chain below.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveComponent<AnticipatorsActivatorComponent>()
                        .RemoveComponent<PopupEventSenderComponent>();

            // These placements are relative to existing components rather than appended. The last
            // one anchors on LandedIconComponent, so it has to follow the call that inserts
            // LandedIconComponent.
            Bootstrapper.InsertAfter<Slot218MultiEngineDefaultReelEngineComponent, ReelEngineComponentBase>()
                        .InsertAfter<StartSlotPopupComponent, FooterEventSenderComponent>()
                        .InsertAfter<LandedIconComponent, ScaleComponent>()
                        .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>();

            // MultiEngineStickyIconsDrawOrderComponent is added in this chain so that it is
            // present before the MoveWinLevelExpComponentsAfter call uses it as an anchor.
            // CashIconsComponent is closed over Slot178IconsValueProvider.
            Bootstrapper.AddComponent<CustomBackgroundComponent>()
                        .AddComponent<TotalWinAnimationComponentNew>()
                        .AddComponent<MultiEngineStickyIconsDrawOrderComponent>()
                        .AddComponent<Slot288SoundComponent>()
                        .AddComponent<AnticipatorActivatorDecoratorComponent>()
                        .AddComponent<MultiEngineAnticipatorActivatorComponent>()
                        .AddComponent<RandomSlotSoundsComponent>()
                        .AddComponent<CashIconsComponent<Slot178IconsValueProvider>>()
                        .AddComponent<Slot245JackpotDataProvider>()
                        .AddComponent<Slot245JackpotComponent>()
                        .AddComponent<InfoTooltipComponent>()
                        .AddComponent<Slot245RespinCounterPanelComponent>()
                        .AddComponent<Slot245ReSpinCollapsingWinAmountComponent>()
                        .AddComponent<TransitionComponent>()
                        .AddComponent<StateMachineStateComponent>()
                        .AddComponent<FreeDoubleXpStmComponent>()
                        .AddComponent<AnticipationComponent>()
                        .AddComponent<PaytablePopupComponent>()
                        .AddComponent<ReSpinsRecoveryEventSenderComponent>()
                        .AddComponent<ReSpinsStartEventSenderComponent>()
                        .AddComponent<ReSpinsEndEventSenderComponent>()
                        .AddComponent<Slot288ExpandedIconClearHolderComponent>();

            // Invoked as a static helper with the bootstrapper passed explicitly. It runs after
            // all the adds so that its anchor is already registered.
            SlotBootstrapperExtensions.MoveWinLevelExpComponentsAfter<MultiEngineStickyIconsDrawOrderComponent>(Bootstrapper);

            // FreeDoubleXpComponent is removed after FreeDoubleXpStmComponent was added above, so
            // the state-machine variant is the one that remains.
            Bootstrapper.RemoveComponent<FreeDoubleXpComponent>();
            // Must come before the replacements, since MegaWinComponent is its anchor and is
            // swapped out on the next call.
            Bootstrapper.InsertBefore<StateMachineShowExtraWinPopupComponent<Common.UI.UserInterface.Popups.ExtraWin.SuperWin.SuperWinPopup>, MegaWinComponent>();

            Bootstrapper.ReplaceComponent<BigWinComponent, StateMachineShowExtraWinPopupComponent<Common.UI.UserInterface.Popups.ExtraWin.BigWin.BigWinPopup>>()
                                .ReplaceComponent<MegaWinComponent, StateMachineShowExtraWinPopupComponent<Common.UI.UserInterface.Popups.ExtraWin.MegaWin.MegaWinPopup>>();
        }
    }
}
