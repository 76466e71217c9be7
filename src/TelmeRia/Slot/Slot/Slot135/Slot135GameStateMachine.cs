using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot135.Transitions;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot135
{
    /// <summary>
    /// The re-spins state machine (Slot135's free spins run as re-spins) with one more exit from Idle: a
    /// response flagged IsBonus (the progression map's bonus) goes straight to the Bonus state.
    /// </summary>
    internal class Slot135GameStateMachine<TResponse> : RespinsStateMachine<TResponse> where TResponse : SpinResponse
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
