/*
 * Re-spin state machine that, after the inherited transitions are created, adds two
 * Slot178-specific transitions out of the Scatter state: one into re-spins recovery and one into
 * BeginRespins. Both transitions share the machine's ResponseHolder.
 */
using Monosyne;
using Monosyne.Fsm;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot178.Scatter.Transition;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Custom state machine for slots with Respins
    /// </summary>
    /// <typeparam name="TResponse">Response model</typeparam>
    internal class Slot178RespinStateMachine<TResponse> : RespinsStateMachine<TResponse>
        where TResponse : SpinResponse
    {

        public Slot178ScatterToRespinsRecovery<TResponse> ScatterToRespinsRecovery { get; private set; }

        /// <summary>
        /// Gets the Scatter To BeginRespins transition.
        /// </summary>
        /// <value>The transition.</value>
        public Slot178ScatterToBeginRespins<TResponse> ScatterToBeginRespins { get; private set; }      

        public Slot178RespinStateMachine(IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor)
            : base(pulse, spinRequestor)
        {

        }

        protected override void CreateTransitions()
        {
            // The base transitions are created first, so these two are appended after them on
            // Scatter.
            base.CreateTransitions();

            // Both transition properties are assigned only here, so they stay null until
            // CreateTransitions runs.
            ScatterToRespinsRecovery = new Slot178ScatterToRespinsRecovery<TResponse>(_respinsRecovery, ResponseHolder);
            Scatter.AddTransition(ScatterToRespinsRecovery);

            ScatterToBeginRespins = new Slot178ScatterToBeginRespins<TResponse>(BeginRespins, ResponseHolder);
            Scatter.AddTransition(ScatterToBeginRespins);
        }
    }
}
