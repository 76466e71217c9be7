/*
 * Response transition into the silent re-spin from game init. It fires when the response asks to
 * proceed with evaluation and holds no progressive mini-game.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot112.Transitions
{
    internal class InitToSilentRespin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public InitToSilentRespin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(
            targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // A response with a progressive mini-game stays out of the silent re-spin, even when
            // ProceedEvaluation is set.
            return re.Response.ProceedEvaluation && !Slot112Helper.IsResponseContainsProgressiveMiniGame(re.Response);
        }
    }
}
