/*
 * A respins state machine that adds one extra exit from Stop: a StopToScatter transition built
 * from the scatter state and the shared response holder.
 */
using Monosyne;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot;

namespace TelmeRia.Slot.Slot.Slot197.Respins
{
    internal class Slot197GameStateMachine<TResponse> : RespinsStateMachine<TResponse> where TResponse : SpinResponse
    {
        public Slot197GameStateMachine(IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor)
            : base(pulse, spinRequestor)
        {
        }

        protected override void CreateTransitions()
        {
            base.CreateTransitions();
            // Runs after the base transitions, so those are registered on Stop first.
            var stopToScatter = new StopToScatter<TResponse>(_scatter, ResponseHolder);
            Stop.AddTransition(stopToScatter);
        }
    }
}
