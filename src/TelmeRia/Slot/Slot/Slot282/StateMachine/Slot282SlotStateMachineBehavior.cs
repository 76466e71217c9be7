/*
 * Adds a StackedIcon state to the slot game state machine and routes the spin flow through it.
 * ConfigureStates sends a response event on entering StackedIcon, the three extra-win states and
 * EndOfFreeSpins; on entering Scatter and BeginFreeSpins it sends one only while the start
 * condition is unsatisfied. ConfigureTransitions reads four named conditions from the provider and
 * uses them to connect Stop, Scatter, the win states and StackedIcon. GetRequiredBehavior declares
 * the extra-win behavior, because the BigWin, MegaWin and SuperWin states referenced here come
 * from it.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot282.StateMachine
{
    public class Slot282SlotStateMachineBehavior<TResponse> : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        private readonly IConditionProvider _conditionProvider;
        /// <summary>
        /// Fetched once in the constructor and read only by SendResponseEventAfterStart, each time
        /// Scatter or BeginFreeSpins is entered.
        /// </summary>
        private readonly ICondition _startCondition;

        public override StateMachineBehavior BehaviorType => StateMachineBehavior.Slot;

        public Slot282SlotStateMachineBehavior(ResponseHolder<TResponse> responseHolder, IConditionProvider conditionProvider)
            : base(responseHolder)
        {
            _conditionProvider = conditionProvider;
            _startCondition = conditionProvider.GetCondition<ICondition>("OnStartCondition");
        }

        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            // The extra-win states (BigWin, MegaWin, SuperWin) must be present as well.
            yield return StateMachineBehavior.ExtraWin;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // StackedIcon is created here with AddResponseState, while every other state in this
            // method is reached with OnState.
            builder.AddResponseState("StackedIcon")
                .SubscribeOnEntered(() => SendResponseEvent(stm));

            builder.OnState("BigWin")
                .SubscribeOnEntered(() => SendResponseEvent(stm));

            builder.OnState("MegaWin")
                .SubscribeOnEntered(() => SendResponseEvent(stm));

            builder.OnState("SuperWin")
                .SubscribeOnEntered(() => SendResponseEvent(stm));

            builder.OnState("Scatter")
                .SubscribeOnEntered(() => SendResponseEventAfterStart(stm));

            builder.OnState("BeginFreeSpins")
                .SubscribeOnEntered(() => SendResponseEventAfterStart(stm));

            builder.OnState("EndOfFreeSpins")
                .SubscribeOnEntered(() => SendResponseEvent(stm));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // conditions 
            var startFreeSpinsCondition = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsFreeSpinsStart");
            var stackedIconsCondition = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsStackedIcons");
            var extraWinCondition = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsExtraWin");
            var endFreeSpinsCondition = _conditionProvider.GetCondition<ICondition<TResponse, TResponse>>("IsFreeSpinsEnd");

            // Leaving Stop for StackedIcon needs stacked icons plus either no extra win or the end
            // of free spins. For example, stacked icons with a big win outside the free-spins end
            // fail this check; the win states below can then lead on to StackedIcon.
            builder.From("Stop")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("StackedIcon",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, 
                        stackedIconsCondition
                            .And(extraWinCondition.GetInverted().Or(endFreeSpinsCondition))));

            // From Scatter the flow goes to Idle, or to a win state only when the win check passes
            // and free spins are not starting, since each win transition is given the inverted
            // start condition.
            builder.From("Scatter")
                .MakeTransitionTo<RegularSpinToIdle<TResponse>>("Idle",
                    t => new RegularSpinToIdle<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("BigWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsBigWin, startFreeSpinsCondition.GetInverted()))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("MegaWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsMegaWin, startFreeSpinsCondition.GetInverted()))
                .MakeTransitionTo<StopToExtraWin<TResponse>>("SuperWin",
                    t => new StopToExtraWin<TResponse>(t, ResponseHolder, ExtraWinHelper.IsSuperWin, startFreeSpinsCondition.GetInverted()));

            // After a big win, StackedIcon needs stacked icons and BeginFreeSpins needs a
            // free-spins start; both also require that free spins are not ending, so at the end of
            // free spins neither of these applies.
            builder.From("BigWin")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("StackedIcon",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder,
                        stackedIconsCondition.And(endFreeSpinsCondition.GetInverted())))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BeginFreeSpins",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder,
                        startFreeSpinsCondition.And(endFreeSpinsCondition.GetInverted())));
            
            // Same rules as BigWin: StackedIcon or BeginFreeSpins, each blocked when free spins
            // are ending.
            builder.From("MegaWin")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("StackedIcon",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder,
                        stackedIconsCondition.And(endFreeSpinsCondition.GetInverted())))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BeginFreeSpins",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder,
                        startFreeSpinsCondition.And(endFreeSpinsCondition.GetInverted())));
            
            // Same rules as BigWin and MegaWin, so all three win states lead on in the same way.
            builder.From("SuperWin")
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("StackedIcon",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder,
                        stackedIconsCondition.And(endFreeSpinsCondition.GetInverted())))
                .MakeTransitionTo<ConditionalResponseTransition<TResponse>>("BeginFreeSpins",
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder,
                        startFreeSpinsCondition.And(endFreeSpinsCondition.GetInverted())));
            
            // StackedIcon rebuilds Stop's usual exits: EndOfFreeSpins, BeginFreeSpins, Bonus,
            // FreeSpin, RegularSpin and Scatter. For EndOfFreeSpins, FreeSpin and Scatter it takes
            // the action of the same transition type defined from Stop, so those exits behave as
            // they would if leaving Stop directly.
            builder.From("StackedIcon")
                .BuildTransitionTo<StopToEndFreeSpin<TResponse>>("EndOfFreeSpins",
                    t => new StopToEndFreeSpin<TResponse>(t, ResponseHolder))
                .TakingActionFromOther<StopToEndFreeSpin<TResponse>>("Stop")
                .Then()
                .MakeTransitionTo<StopToBeginFreeSpin<TResponse>>("BeginFreeSpins",
                    t => new StopToBeginFreeSpin<TResponse>(t, ResponseHolder))
                .MakeTransitionTo<StopToBonus<TResponse>>("Bonus",
                    t => new StopToBonus<TResponse>(t, ResponseHolder))
                .BuildTransitionTo<StopToFreeSpin<TResponse>>("FreeSpin",
                    t => new StopToFreeSpin<TResponse>(t, ResponseHolder))
                .TakingActionFromOther<StopToFreeSpin<TResponse>>("Stop")
                .Then()
                .MakeTransitionTo<StopToRegularSpin<TResponse>>("RegularSpin",
                    t => new StopToRegularSpin<TResponse>(t, ResponseHolder))
                .BuildTransitionTo<StopToScatter<TResponse>>("Scatter",
                    t => new StopToScatter<TResponse>(t, ResponseHolder))
                .TakingActionFromOther<StopToScatter<TResponse>>("Stop");
        }

        /// <summary>
        /// Sends the response event only while the start condition is unsatisfied; for example,
        /// entering Scatter while "OnStartCondition" holds sends nothing.
        /// </summary>
        private void SendResponseEventAfterStart(ExclusiveState stm)
        {
            if (!_startCondition.IsSatisfied())
            {
                SendResponseEvent(stm);
            }
        }
    }
}
