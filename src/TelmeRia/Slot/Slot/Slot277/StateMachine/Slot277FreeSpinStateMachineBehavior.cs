/*
 * Extends the free spin flow of a slot game state machine so that every free spin passes through a
 * state chosen by the kind named in the response. Eight conditions are fetched by name, one for
 * each of four normal kinds and one for each of their super forms. They are combined with Or, so a
 * normal kind and its super form share one state and one transition guard. The path runs FreeSpin,
 * ResetFreeSpins, MakeRequest, a kind state, Stop and UpdateFreeSpins, then back to FreeSpin or on
 * to an ending. Entry handlers that forward the response are what move the machine from one of
 * these states to the next.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Conditions;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot277.StateMachine
{
    /// <summary>
    /// Adds the four free spin kinds to the free spin flow; each kind shares one state for its
    /// normal and super form.
    /// </summary>
    public class Slot277FreeSpinStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// Source of the named conditions; only ConfigureTransitions reads it.
        /// </summary>
        private readonly IConditionProvider _conditionProvider;
        /// <summary>
        /// Used only to wrap anyFreeSpins on the transitions out of FreeSpin and ResetFreeSpins;
        /// the later transitions read the response through ResponseHolder instead.
        /// </summary>
        private readonly IResponseProvider<TResponse> _responseRpovider;

        /// <summary>
        /// The response holder goes to the base class, which exposes it as ResponseHolder for the
        /// conditional response transitions built below.
        /// </summary>
        public Slot277FreeSpinStateMachineBehavior(ResponseHolder<TResponse> responseHolder, IConditionProvider conditionProvider, IResponseProvider<TResponse> responseRpovider) : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
            _responseRpovider = responseRpovider;
        }

        /// <summary>
        /// Marks this as the FreeSpin behavior; the behaviors it depends on are listed by
        /// GetRequiredBehavior.
        /// </summary>
        public override StateMachineBehavior BehaviorType { get; } = StateMachineBehavior.FreeSpin;

        /// <summary>
        /// States named by string below, such as MakeRequest, Stop, Idle, BigWin and MegaWin, are
        /// not added in this class, so the behaviors yielded here are declared as needed alongside
        /// it.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.Regular;
            yield return StateMachineBehavior.ExtraWin;
        }

        /// <summary>
        /// Most added states forward the current response on entry so the state machine moves on
        /// without user input.
        /// </summary>
        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // No entry handler is attached here, so nothing in this class sends an event when
            // EndOfSuperFreeSpins is entered.
            builder.AddResponseState(Slot277GameStateMachineStates.EndOfSuperFreeSpins);

            // Runs on every entry; the inherited SendResponseEvent passes the current response to
            // the machine so the exit to Stop, guarded by the same kind condition that led in, can
            // be checked.
            builder.AddResponseState(Slot277GameStateMachineStates.WinsFreeSpins).SubscribeOnEntered(() => {
                SendResponseEvent(stm);
            });

            builder.AddResponseState(Slot277GameStateMachineStates.WildsFreeSpins).SubscribeOnEntered(() => {
                SendResponseEvent(stm);
            });

            builder.AddResponseState(Slot277GameStateMachineStates.SpinsFreeSpins).SubscribeOnEntered(() => {
                SendResponseEvent(stm);
            });

            builder.AddResponseState(Slot277GameStateMachineStates.BoxesFreeSpins).SubscribeOnEntered(() => {
                SendResponseEvent(stm);
            });

            // ResetFreeSpins sends a spin event instead, which starts the next free spin request.
            builder.AddResponseState(Slot277GameStateMachineStates.ResetFreeSpins).SubscribeOnEntered(() => {
                stm.SendEvent(new SpinEvent());
            });

            // Forwarding here is what lets the three ordered exits of UpdateFreeSpins be checked
            // against the response.
            builder.AddResponseState(Slot277GameStateMachineStates.UpdateFreeSpins).SubscribeOnEntered(() => {
                SendResponseEvent(stm);
            });

            // FreeSpin and BeginFreeSpins are not added here, so OnState only hooks their entry;
            // on FreeSpin the forwarded response lets the anyFreeSpins check toward ResetFreeSpins
            // run.
            builder.OnState("FreeSpin").SubscribeOnEntered(() => {
                SendResponseEvent(stm);
            });

            builder.OnState("BeginFreeSpins").SubscribeOnEntered(() => {
                SendResponseEvent(stm);
            });
        }

        /// <summary>
        /// Conditions are looked up by name, so each name must be registered with the condition
        /// provider.
        /// </summary>
        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // Each condition is looked up once per call and captured by the transition lambdas
            // below, so the same instances serve every later check.
            var isEndOfSuperFreeSpins = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsEndOfSuperFreeSpins");

            var isWinsFreeSpins = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsWinsFreeSpins");

            var isWildsFreeSpins = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsWildsFreeSpins");

            var isSpinsFreeSpins = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsSpinsFreeSpins");

            var isBoxesFreeSpins = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsBoxesFreeSpins");

            // The super conditions mirror the normal ones; none of them gets a state of its own.
            var isSuperWinsFreeSpins = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsSuperWinsFreeSpins");

            var isSuperWildsFreeSpins = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsSuperWildsFreeSpins");

            var isSuperSpinsFreeSpins = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsSuperSpinsFreeSpins");

            var isSuperBoxesFreeSpins = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsSuperBoxesFreeSpins");


            // True for any of the four normal kinds; anyFreeSpins below also covers the super
            // kinds.
            ICondition<TResponse, TResponse> isWinsOrWindsFs = isWinsFreeSpins.Or(isWildsFreeSpins).Or(isSpinsFreeSpins).Or(isBoxesFreeSpins);

            // Combines the four super kinds in the same way as the normal four above.
            ICondition<TResponse, TResponse> isSuperWinsOrWindsFs = isSuperWinsFreeSpins.Or(isSuperWildsFreeSpins).Or(isSuperSpinsFreeSpins).Or(isSuperBoxesFreeSpins);

            // Example: a super wilds response fails all four normal checks but passes
            // isSuperWildsFreeSpins, so isSuperWinsOrWindsFs and then anyFreeSpins are true; a
            // response for which all eight checks fail leaves anyFreeSpins false.
            ICondition<TResponse, TResponse> anyFreeSpins = isWinsOrWindsFs.Or(isSuperWinsOrWindsFs);

            // FreeSpin goes through ResetFreeSpins before MakeRequest, reusing the stock
            // FreeSpin-to-MakeRequest action.
            builder.From("FreeSpin")
                .MakeTransitionTo<ConditionalTransition>(Slot277GameStateMachineStates.ResetFreeSpins,
                    t => new ConditionalTransition(t, anyFreeSpins.ToResponseCondition().WrapWithProvider(_responseRpovider)));

            // ResetFreeSpins leaves under the same anyFreeSpins guard that was checked on the way
            // in from FreeSpin.
            builder.From(Slot277GameStateMachineStates.ResetFreeSpins)
                .BuildTransitionTo<ConditionalTransition>("MakeRequest",
                    t => new ConditionalTransition(t, anyFreeSpins.ToResponseCondition().WrapWithProvider(_responseRpovider)))
                .TakingActionFromOther<FreeSpinToMakeRequest>("FreeSpin");

            // After the request, the response picks which kind state plays; normal and super forms
            // of a kind go to the same state.
            builder.From("MakeRequest")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(Slot277GameStateMachineStates.WinsFreeSpins,
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWinsFreeSpins.Or(isSuperWinsFreeSpins)))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(Slot277GameStateMachineStates.WildsFreeSpins,
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWildsFreeSpins.Or(isSuperWildsFreeSpins)))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(Slot277GameStateMachineStates.SpinsFreeSpins,
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSpinsFreeSpins.Or(isSuperSpinsFreeSpins)))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(Slot277GameStateMachineStates.BoxesFreeSpins,
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isBoxesFreeSpins.Or(isSuperBoxesFreeSpins)));

            // Each kind state reaches Stop with the stock MakeRequest-to-Stop action and the same
            // kind condition that led in.
            builder.From(Slot277GameStateMachineStates.WinsFreeSpins)
                .BuildTransitionTo<ConditionalResponseTransition<TResponse>>("Stop",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWinsFreeSpins.Or(isSuperWinsFreeSpins)))
                .TakingActionFromOther<MakeRequestToStopFreeSpin<TResponse>>("MakeRequest");

            // Same pattern as WinsFreeSpins: a super wilds response goes from MakeRequest to
            // WildsFreeSpins and then from WildsFreeSpins to Stop through the one Or condition.
            builder.From(Slot277GameStateMachineStates.WildsFreeSpins)
                .BuildTransitionTo<ConditionalResponseTransition<TResponse>>("Stop",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isWildsFreeSpins.Or(isSuperWildsFreeSpins)))
                .TakingActionFromOther<MakeRequestToStopFreeSpin<TResponse>>("MakeRequest");

            // Guarded by the spins pair, so both forms of that kind leave the state the same way.
            builder.From(Slot277GameStateMachineStates.SpinsFreeSpins)
                .BuildTransitionTo<ConditionalResponseTransition<TResponse>>("Stop",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isSpinsFreeSpins.Or(isSuperSpinsFreeSpins)))
                .TakingActionFromOther<MakeRequestToStopFreeSpin<TResponse>>("MakeRequest");

            // Guarded by the boxes pair, like the three kind states above.
            builder.From(Slot277GameStateMachineStates.BoxesFreeSpins)
                .BuildTransitionTo<ConditionalResponseTransition<TResponse>>("Stop",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isBoxesFreeSpins.Or(isSuperBoxesFreeSpins)))
                .TakingActionFromOther<MakeRequestToStopFreeSpin<TResponse>>("MakeRequest");

            // Stop moves to UpdateFreeSpins only while the response is of one of the eight kinds;
            // other responses are left to the transitions out of Stop that are not added here.
            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>(Slot277GameStateMachineStates.UpdateFreeSpins,
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, anyFreeSpins));

            // Transitions are added in order: continue free spins, then the regular end, then the
            // super end.
            builder.From(Slot277GameStateMachineStates.UpdateFreeSpins)
                .BuildTransitionTo<ConditionalResponseTransition<TResponse>>("FreeSpin",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, anyFreeSpins))
                .TakingActionFromOther<StopToFreeSpin<TResponse>>("Stop")
                .Then().BuildTransitionTo<StopToEndFreeSpin<TResponse>>("EndOfFreeSpins", t => new StopToEndFreeSpin<TResponse>(t, ResponseHolder))
                .TakingActionFromOther<StopToEndFreeSpin<TResponse>>("Stop")
                .Then().MakeTransitionTo<ConditionalResponseTransition<TResponse>>(Slot277GameStateMachineStates.EndOfSuperFreeSpins,
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, isEndOfSuperFreeSpins));

            // After super free spins, the state machine returns to Idle or shows a big or mega
            // win.
            builder.From(Slot277GameStateMachineStates.EndOfSuperFreeSpins)
                .MakeTransitionTo<EndFreeSpinToIdle<TResponse>>("Idle", t => new EndFreeSpinToIdle<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("BigWin", t => new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin))
                .MakeTransitionTo<EndOfFreeSpinExtraWinTransition<TResponse>>("MegaWin", t => new EndOfFreeSpinExtraWinTransition<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin));
        }
    }
}
