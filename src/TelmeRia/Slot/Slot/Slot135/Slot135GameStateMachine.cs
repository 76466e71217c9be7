using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot135.Transitions;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot135
{
    /// <summary>
    /// The common game state machine with one more exit from Idle: a response flagged IsBonus (the
    /// progression map's bonus) goes straight to the Bonus state.
    /// </summary>
    internal class Slot135GameStateMachine<TResponse> : GameStateMachine<TResponse> where TResponse : SpinResponse
    {
        public Slot135GameStateMachine(IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor)
            : base(pulse, spinRequestor)
        {
        }

        protected override void CreateTransitions()
        {
            base.CreateTransitions();
            Idle.AddTransition(new IdleToBonus<TResponse>(_bonus, ResponseHolder));
        }
    }
}
