/*
 * Owns the ExclusiveState and the shared ResponseHolder, and turns public calls into events for
 * that state machine. DoSpin and DoStop post spin and stop events. DoStart stores the response,
 * starts the state machine and then posts the response as an event. Resume restarts with the held
 * current response and does nothing if there is none. The active-state queries look only at the
 * first active state.
 */
using Monosyne;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.BaseGame.GameStateMachine
{
	public abstract class GameStateMachineBase<TResponse> : AbstractGameStateMachine
		where TResponse : SpinResponse
	{
		protected readonly ExclusiveState Stm;
		protected readonly ResponseHolder<TResponse> ResponseHolder;

		protected GameStateMachineBase(IFramePulse pulse, ResponseHolder<TResponse> responseHolder)
		{
			ResponseHolder = responseHolder;
			Stm = new ExclusiveState(0)
			{
				FramePulse = pulse
			};
		}

		public void DoSpin()
        {
		    PostEvent(new SpinEvent());
        }

		public void DoStop()
		{
			PostEvent(new StopEvent());
		}

		public void DoStart(TResponse response)
		{
			// Stored before Start and before the event is posted, so the holder already has this
			// response when either runs.
			ResponseHolder.SetResponse(response);
			Stm.Start();
			PostEvent(new ResponseEvent<TResponse>(response));
		}

		public void Resume()
		{
			if (ResponseHolder.CurrentResponse != null)
			{
				DoStart(ResponseHolder.CurrentResponse);
			}
		}

		/// <summary>
		/// Returns null when no state is active, for example before DoStart.
		/// </summary>
		public AbstractState GetActiveState()
		{
			if (Stm.GetActiveStates().Count > 0) {
				return Stm.GetActiveStates () [0];
			} 

			return null;
		}
		
		public bool ActiveStateIs(string state)
		{
			return Stm.GetActiveStates().Count > 0 && Stm.GetActiveStates()[0].Id == state;
		}

		protected void PostEvent(Event e)
		{
			Stm.SendEvent(e);
		}
	}
}
