/*
 * Sets up the component set for one slot machine on top of the multi-engine game-state-machine
 * base builder. The constructor only hands the bootstrapper to the base class.
 * AddComponentsInternal first lets the base add its set, then edits it through the Bootstrapper in
 * one chain: it removes defaults, adds this machine's own components, and swaps one component for
 * another. The added components include respin, mode-switcher, jackpot and denomination parts. It
 * also reuses denomination components from the Slot268 namespace and a sound component from
 * Slot137.
 */
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;
using TelmeRia.Slot.Slot.Slot278.Jackpot;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic;
using TelmeRia.Slot.Slot.Slot278.SlotSwitcher;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot278;

/// <summary>
/// Component setup for this machine. It builds on the multi-engine base set, swaps out some
/// defaults and adds the machine's own components.
/// </summary>
public class Slot278Builder : MultiEngineGameStateMachineIocBuilder<Slot278BuilderModule>
{
    /// <summary>
    /// Only forwards the bootstrapper to the base builder. All component choices are made in
    /// AddComponentsInternal.
    /// </summary>
    public Slot278Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
    {
    }

    /// <summary>
    /// Each Bootstrapper call in the chain returns an object that takes the next call, so the whole
    /// setup is one expression applied in order. ReplaceComponent swaps FreeDoubleXpComponent for
    /// FreeDoubleXpStmComponent rather than adding alongside it.
    /// </summary>
    protected override void AddComponentsInternal()
    {
        // Runs before the chain below, so the base set is already in place when the removals and
        // replacements act on it.
        base.AddComponentsInternal();
        // Removals come first, so the default wild activator, anticipators, popup event sender,
        // start bonus and common extra-win components are gone before the replacements are added.
        Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
           .RemoveComponent<AnticipatorsActivatorComponent>()
           .RemoveComponent<PopupEventSenderComponent>()
           .RemoveComponent<StartBonusComponent>()
           .RemoveCommonExtraWinComponents()
           .AddComponent<OutOfCoinsComponent>()
           .AddComponent<TransitionComponent>()
           .AddComponent<CashIconsComponent>()
           .AddComponent<StateMachineStateComponent>()
           .AddComponent<PaytablePopupComponent>()
           .AddComponent<MultiEngineDefaultReelEngineComponent>()
           .AddComponent<AnticipationComponent>()
           .AddComponent<LandedIconComponent>()
           .AddComponent<CompositeLandingAnimatorComponent>()
           .AddComponent<Slot278RespinComponent>()
           .AddComponent<Slot278ModeSwitcherComponent>()
           .AddComponent<Slot278DenominationComponent>()
           .AddComponent<Slot268DenominationInitComponent>()
           .AddComponent<Slot268DenominationStateComponent>()
           .AddComponent<TotalWinAnimationComponentNew>()
           .AddComponent<ShowStartSlotPopupComponent>()
           .AddComponent<InfoTooltipComponent>()
           .AddComponent<Slot137SoundComponent>()
           .AddComponent<RandomSlotSoundsComponent>()
           .AddComponent<TransitionComponent>()
           .AddComponent<StateMachineStateComponent>()
           .AddComponent<ExtraWinMessagingListenerComponent>()
           .ReplaceComponent<FreeDoubleXpComponent, FreeDoubleXpStmComponent>()
           .AddComponent<AverageBetRecoveryComponent>()
           .AddComponent<Slot278JackpotDataProviderComponent>()
           .AddComponent<Slot278JackpotComponent>()
            ;
    }
}
