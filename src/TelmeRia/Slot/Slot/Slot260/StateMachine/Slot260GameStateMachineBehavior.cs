/*
 * Adds this slot's states and transitions on top of the Regular and ExtraWin behaviors. Stop leads
 * unconditionally to StickIcons. From StickIcons, the current response picks free spins, end of
 * free spins, scatter, regular spin, big or mega win, or Explosion. Explosion offers the same
 * exits except Explosion itself. Before a spin, Idle detours through DeleteWilds when IsWildsExist
 * holds, and DeleteWilds then leads to MakeRequest.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot260.StateMachine
{
    /// <summary>
    /// The holder given to the base class is what every transition and entry handler below reads as
    /// ResponseHolder.
    /// </summary>
    internal class Slot260GameStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        private readonly IConditionProvider _conditionProvider;
        
        public Slot260GameStateMachineBehavior(
            IConditionProvider conditionProvider,
            ResponseHolder<TResponse> responseHolder) : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
        }

        #region Overrides of StateMachineBehaviorBase<TResponse>

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Bowl520;

        /// <summary>
        /// These behaviours have to be present because the transitions below start from their
        /// states ("Stop", "Idle") and lead into them ("FreeSpin", "RegularSpin", "MakeRequest", "BigWin").
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // Built as a plain ExclusiveState under stm rather than through AddResponseState, so
            // DeleteWilds is not a response state. Its Id must stay in sync with the DeleteWilds
            // controller and with the footer's transition lookup.
            ExclusiveState deleteWildsState = new ExclusiveState(stm, 0) { Id = "DeleteWilds" };

            // On entry, StickIcons re-sends the current response as a ResponseEvent, which gives
            // the response-conditioned transitions out of StickIcons an event to react to.
            // Explosion does the same for its own exits.
            builder.AddResponseState("StickIcons")
                .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));
            builder.AddResponseState("Explosion")
                .SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(ResponseHolder.CurrentResponse)));

            // On entry, DeleteWilds sends a SpinEvent instead of a response. The IdleToMakeRequest
            // transition out of it takes no holder or condition.
            builder.AddState(deleteWildsState)
                .SubscribeOnEntered(() => stm.SendEvent(new SpinEvent()));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // Each condition is looked up once by its registered name and shared by every
            // transition lambda that captures it.
            IResponseCondition<TResponse> explosionCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsExplosion");

            IResponseCondition<TResponse> regularSpinCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsRegularSpins");

            IResponseCondition<TResponse> deleteWildsCondition = _conditionProvider.GetCondition<IResponseCondition<TResponse>>("IsWildsExist");

            // The condition returns true for any input, so Stop always moves on to StickIcons. The
            // StopTo transition types below are attached to StickIcons and Explosion instead of
            // Stop.
            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("StickIcons",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, new ResponseFuncCondition<SpinResponse>((c, p) => true)));


            builder.From("StickIcons")
                .MakeTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin", t => new StopToFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToEndFreeSpin<TResponse>>("EndOfFreeSpins", t => new StopToEndFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToScatter<TResponse>>("Scatter", t => new StopToScatter<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToRegularSpin<TResponse>>("RegularSpin", t => new StopToRegularSpin<TResponse>(t, ResponseHolder));

            // BigWin and MegaWin each pair an ExtraWinHelper win-size check with the
            // IsRegularSpins condition.
            builder.From("StickIcons")
                .MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin", t => new StopToExtraWin<TResponse>(
                    t,
                    ResponseHolder,
                    ExtraWinHelper.IsBigWin,
                    regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin", t => new StopToExtraWin<TResponse>(
                    t,
                    ResponseHolder,
                    ExtraWinHelper.IsMegaWin,
                    regularSpinCondition));

            // In this behavior, StickIcons is the only state with a transition into Explosion.
            builder.From("StickIcons")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("Explosion", t => new ConditionalResponseTransition<TResponse>(
                    t,
                    ResponseHolder,
                    explosionCondition));


            // Explosion has no transition back to StickIcons or to itself, so after it the round
            // leaves through the same outcomes that StickIcons offers.
            builder.From("Explosion")
                .MakeTransitionTo<StopToEndFreeSpin<TResponse>>("EndOfFreeSpins", t => new StopToEndFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToRegularSpin<TResponse>>("RegularSpin", t => new StopToRegularSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin", t => new StopToFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToScatter<TResponse>>("Scatter", t => new StopToScatter<TResponse>(t, ResponseHolder));

            // These are the same big and mega win checks used from StickIcons, so a win reached
            // after an explosion still routes through BigWin or MegaWin.
            builder.From("Explosion")
                .MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin", t => new StopToExtraWin<TResponse>(
                    t,
                    ResponseHolder,
                    ExtraWinHelper.IsBigWin,
                    regularSpinCondition))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin", t => new StopToExtraWin<TResponse>(
                    t,
                    ResponseHolder,
                    ExtraWinHelper.IsMegaWin,
                    regularSpinCondition));

            // The footer finds this transition by the Slot260IdelToDeleteWilds type and by the
            // Idle and DeleteWilds names, so renaming either side breaks its accelerate message.
            builder.From("Idle")
                .MakeTransitionTo<Slot260IdelToDeleteWilds<TResponse>>("DeleteWilds", t => new Slot260IdelToDeleteWilds<TResponse>(t, ResponseHolder, deleteWildsCondition));

            // Completes the pre-spin detour: MakeRequest is entered only after the DeleteWilds
            // enter action has run.
            builder.From("DeleteWilds")
                .MakeTransitionTo<IdleToMakeRequest>("MakeRequest", t => new IdleToMakeRequest(t));
        }

        #endregion
    }
}
