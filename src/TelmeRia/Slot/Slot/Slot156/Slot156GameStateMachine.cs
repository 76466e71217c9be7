/*
 * Extends the standard game state machine with a LongFreeSpin state. The request state moves to it
 * when a free-spin series ends, and it then moves on to the stop state on the next response.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot156
{
    internal class Slot156GameStateMachine<TResponse> : GameStateMachine<TResponse> where TResponse : SpinResponse
    {
        public ResponseState<TResponse> LongFreeSpin { get; private set; }
        public MakeRequestToLongFreeSpin<TResponse> MakeRequestToLongFreeSpin { get; private set; }
        public LongFreeSpinToStop<TResponse> LongFreeSpinToStop { get; private set; }

        public Slot156GameStateMachine(IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor)
            : base(pulse, spinRequestor)
        {
        }

        protected override void CreateStates()
        {
            base.CreateStates();
            // This runs after base.CreateStates, so the base states exist before the transitions
            // below refer to them.
            LongFreeSpin = CreateState("LongFreeSpin");
        }

        protected override void CreateTransitions()
        {
            base.CreateTransitions();

            MakeRequestToLongFreeSpin = new MakeRequestToLongFreeSpin<TResponse>(LongFreeSpin, ResponseHolder);
            // The transition is added to the request state next to its base transitions, so its
            // test is checked alongside theirs.
            MakeRequest.AddTransition(MakeRequestToLongFreeSpin);

            // This uses the same ResponseHolder, so both transitions test the same current and
            // previous responses.
            LongFreeSpinToStop = new LongFreeSpinToStop<TResponse>(_stop, ResponseHolder);
            LongFreeSpin.AddTransition(LongFreeSpinToStop);
        }

    }
}
