/*
 * Builds the component set for a slot game with respins, denominations, jackpots and walking-wild
 * free spins on the dynamic game-state-machine builder. After the base call it inserts the
 * landed-icon component after scale. A single fluent chain then removes the wild activator and
 * free double XP components and appends the game's components in the written order. It finishes by
 * swapping the extra-win components for state-machine versions typed on SpinResponse.
 */
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.RespinsSlot.EventSenders;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Progressive;
using TelmeRia.Slot.Slot.Slot268.Moving;
using TelmeRia.Slot.Slot.Slot268.ReSpinsBackground;
using TelmeRia.Slot.Slot.Slot268.ReSpinsPanel;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot268.FreeSpin;
using TelmeRia.Slot.Slot.Slot268.FreeSpin.WalkingWild;

namespace TelmeRia.PririTix.Components
{
    public class Slot268Builder : DynamicGameStateMachineIocBuilder<Slot268BuilderModule>
    {
        public Slot268Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        { }

        protected override void AddComponentsInternal()
        {
            // This has to run first; the insert and removals below act on the list the base
            // registration leaves.
            base.AddComponentsInternal();
            // Only landed-icon is inserted relative to scale; the landing animator is appended in
            // the chain below rather than anchored on landed-icon.
            Bootstrapper.InsertAfter<LandedIconComponent, ScaleComponent>();
            
            // Removals and additions share one chain. The denomination components go in as state,
            // then init, then the main component. The respin event senders go in as recovery and
            // start mid-chain, with the end sender as the final entry. Moving a line shifts its
            // position in the registration order.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveComponent<FreeDoubleXpComponent>()
                        .AddComponent<CompositeLandingAnimatorComponent>()
                        .AddComponent<StartSlotPopupComponent>()
                        .AddComponent<AnticipationComponent>()
                        .AddComponent<AlternativeAutoSpinsSoundComponent>()
                        .AddComponent<Slot221JackpotTooltipComponent>()
                        .AddComponent<Slot137SoundComponent>()
                        .AddComponent<RandomSlotSoundsComponent>()
                        .AddComponent<Slot268WalkingWildComponent>()
                        .AddComponent<Slot268ReSpinsCounterPanelComponent>()
                        .AddComponent<StateMachineStateComponent>()
                        .AddComponent<Slot268CustomBackgroundComponent>()
                        .AddComponent<Slot268DenominationStateComponent>()
                        .AddComponent<Slot268DenominationInitComponent>()
                        .AddComponent<Slot268DenominationComponent>()
                        .AddComponent<Slot268JackpotInitComponent>()
                        .AddComponent<TransitionComponent>()
                        .AddComponent<Slot268JackpotExpectedWinComponent>()
                        .AddComponent<ReSpinsRecoveryEventSenderComponent>()
                        .AddComponent<ReSpinsStartEventSenderComponent>()
                        .AddComponent<TotalWinAnimationComponentNew>()
                        .AddComponent<Slot268FreeSpinJackpotPanelComponent>()
                        .AddComponent<Slot268FreeSpinsCounterPanelComponent>()
                        .AddComponent<Slot268WalkingWildFreeSpinsComponent>()
                        .AddComponent<ReSpinsEndEventSenderComponent>()
                        ;
            
            // This runs after the chain, so the replacement works on a list that already holds
            // everything added above.
            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse>();
        }
    }
}
