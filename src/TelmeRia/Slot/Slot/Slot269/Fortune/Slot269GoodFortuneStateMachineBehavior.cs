/*
 * Adds a GoodFortune state that sits between MakeRequest and Stop in the game state machine. When
 * the feature condition holds, MakeRequest moves to GoodFortune, and on entry that state posts the
 * held current response back into the machine as an event. From GoodFortune, five Stop routes
 * (respins start, free spin start, free spin, regular spin and scatter) carry the flow on. The
 * respins behavior is declared as a requirement of this one.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Actions;
using Monosyne.Fsm;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot269.Fortune
{
    public class Slot269GoodFortuneStateMachineBehavior<TResponse>  : StateMachineBehaviorBase<TResponse>
        where TResponse : SpinResponse
    {
        private const string GoodFortune = "GoodFortune";

        private readonly ISlot269GoodFortuneDataProvider _provider;

        public override StateMachineBehavior BehaviorType => (StateMachineBehavior)10;

        public Slot269GoodFortuneStateMachineBehavior(ResponseHolder<TResponse> responseHolder, ISlot269GoodFortuneDataProvider provider) : base(responseHolder)
        {
            _provider = provider;
        }

        /// <summary>
        /// Built on the respins behavior, because the Stop transitions below include the
        /// respins one.
        /// </summary>
        protected override IEnumerable<StateMachineBehavior> GetRequiredBehavior()
        {
            yield return StateMachineBehavior.ReSpins;
        }

        protected override void ConfigureStates(IStateMachineBehaviorBuilder builder, ExclusiveState stm)
        {
            // The response posted on entry is the one held in ResponseHolder, so it must already
            // be stored before this state is entered.
            builder.AddResponseState(GoodFortune).SubscribeOnEntered(() => stm.SendEvent(new ResponseEvent<TResponse>(this.ResponseHolder.CurrentResponse)));
        }

        protected override void ConfigureTransitions(IStateMachineBehaviorBuilder builder)
        {
            // The condition reads the provider every time it is evaluated rather than caching a
            // result.
            var fortuneCondition = new Slot269FeatureSpinCondition<TResponse>(_provider);

            builder
                .From("MakeRequest").MakeTransitionTo<ConditionalResponseTransition<TResponse>>(GoodFortune,
                    t => new ConditionalResponseTransition<TResponse>(t, ResponseHolder, fortuneCondition));

            // Each route takes its action from the MakeRequest state, so the GoodFortune detour
            // reuses MakeRequest's stop handling for every spin outcome listed.
            builder
                .From(GoodFortune).BuildTransitionTo<MakeRequestToStopBeginRespins<TResponse>>("Stop",
                    t => new MakeRequestToStopBeginRespins<TResponse>(t, ResponseHolder)).TakingActionFrom("MakeRequest").Then()
                .BuildTransitionTo<MakeRequestToStopBeginFreeSpin<TResponse>>("Stop",
                    t => new MakeRequestToStopBeginFreeSpin<TResponse>(t, ResponseHolder)).TakingActionFrom("MakeRequest").Then()
                .BuildTransitionTo<MakeRequestToStopFreeSpin<TResponse>>("Stop",
                    t => new MakeRequestToStopFreeSpin<TResponse>(t, ResponseHolder)).TakingActionFrom("MakeRequest").Then()
                .BuildTransitionTo<MakeRequestToStopRegularSpin<TResponse>>("Stop",
                    t => new MakeRequestToStopRegularSpin<TResponse>(t, ResponseHolder)).TakingActionFrom("MakeRequest").Then()
                .BuildTransitionTo<MakeRequestToStopScatter<TResponse>>("Stop",
                    t => new MakeRequestToStopScatter<TResponse>(t, ResponseHolder)).TakingActionFrom("MakeRequest");
        }
    }
}
