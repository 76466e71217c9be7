/*
 * Game state machine for Slot163. It keeps every base transition and adds two from Idle: one to
 * the bonus state for bonus responses and one to the scatter state for free-spin responses.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot163.StateMachine
{
	internal class Slot163GameStateMachine<TResponse> : GameStateMachine<TResponse>
		where TResponse : SpinResponse
	{
		public Slot163GameStateMachine(IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor)
			: base(pulse, spinRequestor)
		{
		}

		protected override void CreateTransitions()
		{
			base.CreateTransitions();
			Idle.AddTransition(new IdleToBonus<TResponse>(_bonus, ResponseHolder));
			Idle.AddTransition(new IdleToFreeSpin<TResponse>(_scatter, ResponseHolder));
		}
	}
}
