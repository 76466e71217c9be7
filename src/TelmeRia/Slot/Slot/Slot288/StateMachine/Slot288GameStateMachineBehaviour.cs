/*
 * Adds an icon-expansion step after the reels stop to the re-spin and extra-win state machine.
 * When the expansion condition holds, Stop moves to a new ExpandIcons state. From there,
 * transitions lead to the same targets Stop serves: free spins, bonus, scatter, re-spins and big
 * wins. Several of them reuse Stop's actions. Entering ExpandIcons, Scatter, EndOfFreeSpins or
 * BeginFreeSpins sends the response event. Scatter can also move on to BeginFreeSpins.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelNetAPI.Error;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot288.StateMachine
{
    /// <summary>
    /// Re-spin behaviour layered on the regular, re-spin and extra-win behaviours; its states and
    /// transitions extend the ones those behaviours register.
    /// </summary>
    public class Slot288GameStateMachineBehaviour<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        private readonly IConditionProvider _conditionProvider;
        
        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Custom;

        public Slot288GameStateMachineBehaviour(
            ResponseHolder<TResponse> responseHolder,
            IConditionProvider conditionProvider) : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
        }

        /// <summary>
        /// Both behaviours must be configured first, because the states named below ("Stop",
        /// "Scatter", "BeginRespins", "BigWin") are used here without being added.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.ReSpins;
            yield return StateMachineBehavior.ExtraWin;
        } 

        /// <summary>
        /// ExpandIcons is the only state added here. The other three already exist and just gain an
        /// entry handler that sends the response event through the machine.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            builder.AddResponseState("ExpandIcons")
                .SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.OnState("Scatter")
                .SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.OnState("EndOfFreeSpins")
                .SubscribeOnEntered(() => SendResponseEvent(stm));
            builder.OnState("BeginFreeSpins")
                .SubscribeOnEntered(() => SendResponseEvent(stm));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // Both conditions are looked up by name, so the condition provider must hold them as
            // ICondition<TResponse, TResponse> under exactly these names.
            var replaceWildsCondition = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("HasExpandedIcons");
            // Built from the free-spins and re-spins checks. Every extra-win transition below
            // receives it alongside its win-size predicate.
            var regularSpinCondition = new IsRegularSpin<TResponse>(new IsFreeSpins<TResponse>(), new IsReSpins<TResponse>());
            
            var isFsBegin = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("BeginFreeSpins");
            
            // Stop moves to ExpandIcons when HasExpandedIcons holds for the response pair in
            // ResponseHolder.
            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("ExpandIcons", state => new ConditionalResponseTransition<TResponse>(state, ResponseHolder, replaceWildsCondition));

            // Each BuildTransitionTo plus TakingActionFromOther("Stop") pair reuses the action of
            // the same transition type already registered on Stop. This lets ending free spins,
            // entering free spins and showing scatters behave as they do from Stop. Then()
            // continues the chain. The Big, Mega and Super win transitions differ only in their
            // ExtraWinHelper predicate.
            builder.From("ExpandIcons")
                .BuildTransitionTo<StopToEndFreeSpin<TResponse>>("EndOfFreeSpins",
                    state => new StopToEndFreeSpin<TResponse>(state, ResponseHolder))
                .TakingActionFromOther<StopToEndFreeSpin<TResponse>>("Stop")

                .Then().MakeTransitionTo<StopToBeginFreeSpin<TResponse>>("BeginFreeSpins",
                    state => new StopToBeginFreeSpin<TResponse>(state, ResponseHolder))
                
                .MakeTransitionTo<StopToBonus<TResponse>>("Bonus",
                    state => new StopToBonus<TResponse>(state, ResponseHolder))
                
                
                .BuildTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin",
                    state => new StopToFreeSpin<TResponse>(state, ResponseHolder))
                .TakingActionFromOther<StopToFreeSpin<TResponse>>("Stop")

                .Then().MakeTransitionTo<StopToRegularSpin<TResponse>>("RegularSpin",
                    state => new StopToRegularSpin<TResponse>(state, ResponseHolder))
                
                .BuildTransitionTo<StopToScatter<TResponse>>("Scatter",
                    state => new StopToScatter<TResponse>(state, ResponseHolder))
                .TakingActionFromOther<StopToScatter<TResponse>>("Stop")

                .Then().MakeTransitionTo<StopToBeginRespins<TResponse>>("BeginRespins",
                    state => new StopToBeginRespins<TResponse>(state, ResponseHolder))

                .MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin",
                    state => new StopToExtraWin<TResponse>(state, ResponseHolder, ExtraWinHelper.IsBigWin, regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin",
                    state => new StopToExtraWin<TResponse>(state, ResponseHolder, ExtraWinHelper.IsMegaWin, regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("SuperWin",
                    state => new StopToExtraWin<TResponse>(state, ResponseHolder, ExtraWinHelper.IsSuperWin, regularSpinCondition));
                
             // Scatter moves to BeginFreeSpins when the condition named BeginFreeSpins holds for
             // the current response pair.
             builder.From("Scatter")
                 .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BeginFreeSpins", state => 
                     new ConditionalResponseTransition<TResponse>(state, ResponseHolder, isFsBegin));

        }
    }
}
