/*
 * Adds a per-character branch to the free-spin flow, taking its state names and condition keys
 * from an ISlot276CharacterNameConvention so one class serves whichever character the convention
 * names. From FreeSpin, when the begin condition holds, the machine enters a begin state that
 * sends a SpinEvent at once, and the request is issued through MakeRequest. A response that passes
 * the character condition routes MakeRequest to the character state and then to Stop. Stop then
 * enters the end state, which leaves through free spin, end of free spins, scatter, or a big or
 * mega win.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using SlotState = TelmeRia.Core.BaseGame.GameStateMachineStates;

namespace TelmeRia.Slot.Slot.Slot276.StateMachine
{
    public class Slot276CharacterStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse> where TResponse : SpinResponse
    {
        /// <summary>
        /// Looks up conditions by the string keys the name convention supplies.
        /// </summary>
        private readonly IConditionProvider _conditionProvider;
        /// <summary>
        /// Supplies every state name and condition key this behavior uses, so two instances built
        /// with different conventions add separate branches.
        /// </summary>
        private readonly ISlot276CharacterNameConvention _characterNameConvention;

        public Slot276CharacterStateMachineBehavior(ResponseHolder<TResponse> responseHolder,
            IConditionProvider conditionProvider,
            ISlot276CharacterNameConvention characterNameConvention) : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
            _characterNameConvention = characterNameConvention;
        }

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Custom;

        /// <summary>
        /// 해당 Behavior 에 필요한 다른 Behavior 나열
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            // These behaviors are declared as required. The transitions below refer to FreeSpin,
            // MakeRequest, Stop, BigWin, MegaWin, Scatter and EndOfFreeSpins, none of which this
            // class adds itself.
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // The begin state is a plain ExclusiveState, not a response state, because nothing has
            // been requested yet. Its entry handler sends a SpinEvent immediately so the machine
            // does not stop there.
            var beginCharacterState = new ExclusiveState(0)
            {
                Id = _characterNameConvention.BeginCharacterState
            };
            builder.AddState(beginCharacterState)
                   .SubscribeOnEntered(() => { stm.SendEvent(new SpinEvent()); });

            // Both character states are response states that forward the held response as an event
            // on entry. That event is what lets the response-based transitions leaving them be
            // evaluated.
            builder.AddResponseState(_characterNameConvention.CharacterState)
                   .SubscribeOnEntered(() => base.SendResponseEvent(stm));

            builder.AddResponseState(_characterNameConvention.EndCharacterState)
                   .SubscribeOnEntered(() => base.SendResponseEvent(stm));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // isBeginCharacter is a plain ICondition and is checked without the response, since it
            // decides before any request is made. isCharacter below reads the response in
            // ResponseHolder.
            var isBeginCharacter = _conditionProvider.GetCondition<ICondition>(_characterNameConvention.IsBeginCharacter);
            builder.From(nameof(SlotState.FreeSpin))
                   .MakeTransitionTo<ConditionalTransition>
                       (_characterNameConvention.BeginCharacterState, t => new ConditionalTransition(t, isBeginCharacter));

            // TakingActionFrom(FreeSpin) borrows the action of the FreeSpin-to-MakeRequest
            // transition, so the request from the begin state is made the same way as an ordinary
            // free-spin request.
            builder.From(_characterNameConvention.BeginCharacterState)
                   .BuildTransitionTo<FreeSpinToMakeRequest>(nameof(SlotState.MakeRequest), t => new FreeSpinToMakeRequest(t))
                   .TakingActionFrom(nameof(SlotState.FreeSpin));

            var isCharacter = _conditionProvider.GetCondition<IResponseCondition<TResponse>>(_characterNameConvention.IsCharacter);
            // The same isCharacter instance also gates Stop to the end state. A response that
            // entered the character branch is therefore routed to its end state after stopping.
            builder.From(nameof(SlotState.MakeRequest))
                   .MakeTransitionTo<ConditionalResponseTransition<TResponse>>
                       (_characterNameConvention.CharacterState, t => new ConditionalResponseTransition<TResponse>(t, base.ResponseHolder, isCharacter));

            // Two Stop transitions are registered, borrowing the MakeRequest-to-Stop actions for
            // free spins and for scatter. Either kind of response leaves the character state
            // through the matching stop handling.
            builder.From(_characterNameConvention.CharacterState)
                   .BuildTransitionTo<MakeRequestToStopFreeSpin<TResponse>>(nameof(SlotState.Stop), t => new MakeRequestToStopFreeSpin<TResponse>(t, base.ResponseHolder))
                   .TakingActionFrom(nameof(SlotState.MakeRequest))
                   .Then()
                   .BuildTransitionTo<MakeRequestToStopScatter<TResponse>>(nameof(SlotState.Stop), t => new MakeRequestToStopScatter<TResponse>(t, base.ResponseHolder))
                   .TakingActionFrom(nameof(SlotState.MakeRequest));

            builder.From(nameof(SlotState.Stop))
                   .BuildTransitionTo<ConditionalResponseTransition<TResponse>>(_characterNameConvention.EndCharacterState, t => new ConditionalResponseTransition<TResponse>(t, base.ResponseHolder, isCharacter));

            // The first three exits borrow Stop's actions. BigWin and MegaWin are added after
            // Then() without a borrowed action, and they also require isExtraWinMultipleFeature to
            // hold for the response.
            var isExtraWinMultipleFeature = _conditionProvider.GetCondition<IResponseCondition<TResponse>>(_characterNameConvention.IsExtraWinMultipleFeature);
            builder.From(_characterNameConvention.EndCharacterState)
                .MakeTransitionTo<StopToFreeSpin<TResponse>>(nameof(SlotState.FreeSpin), t => new StopToFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToEndFreeSpin<TResponse>>(nameof(SlotState.EndOfFreeSpins), t => new StopToEndFreeSpin<TResponse>(t, base.ResponseHolder))
                .BuildTransitionTo<StopToScatter<TResponse>>(nameof(SlotState.Scatter), t => new StopToScatter<TResponse>(t, base.ResponseHolder))
                .TakingActionFrom(nameof(SlotState.Stop))
                .Then()
                .MakeTransitionTo<StopToExtraWin<TResponse>>(nameof(SlotState.BigWin), t => new StopToExtraWin<TResponse>(t, base.ResponseHolder, ExtraWinHelper.IsBigWin, isExtraWinMultipleFeature))
                .MakeTransitionTo<StopToExtraWin<TResponse>>(nameof(SlotState.MegaWin), t => new StopToExtraWin<TResponse>(t, base.ResponseHolder, ExtraWinHelper.IsMegaWin, isExtraWinMultipleFeature));
        }
    }
}
