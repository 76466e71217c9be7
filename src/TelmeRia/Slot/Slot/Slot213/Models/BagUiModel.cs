/*
 * Tracks the bag's integer state, starting at 0, and drives the bag component's state machine by
 * posting events named state_N, state_A_to_B and state_N_hit.
 */
using Monosyne.Components;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot213.Models
{
	class BagUiModel : System.IDisposable
	{
		private readonly int _stateTransitionStep;

		public int State { get; private set; }
		public GameComponent BagComponent { get; }

		public BagUiModel(GameComponent bagComponent, int stateTransitionStep = 1)
		{
			BagComponent = bagComponent;
			_stateTransitionStep = stateTransitionStep;
		}

		public void RunCollectRockAnimation(int bagState)
		{
			// A hit animation is posted only when the requested state equals the current one.
			// Otherwise the call does nothing.
			if (State != bagState)
				return;

			string collectRockStateName = $"state_{State}_hit";
			BagComponent.PostStateMachineEvent(collectRockStateName);
		}

		public void ChangeBagSize(int bagSize)
		{
			int previousState = State;
			State = bagSize;
			// Only growth is animated. The same or a smaller size jumps straight to the static
			// state.
			if (State > previousState)
			{
				SetStateWithAnimation(State, previousState);
			}
			else
			{
				SetStaticState(State);
			}
		}

		public void SetStateWithoutAnimation(int state)
		{
			State = state;
			SetStaticState(state);
		}

		private void SetStaticState(int state)
		{
			string resultedBagState = $"state_{state}";
			BagComponent.PostStateMachineEvent(resultedBagState);
		}

		private void SetStateWithAnimation(int state, int previousState)
		{
			// A transition always spans exactly one step. With a step of 1, going from 2 to 3
			// posts state_2_to_3, while going from 1 to 4 posts state_3_to_4.
			previousState = state - previousState == _stateTransitionStep ? previousState : state - _stateTransitionStep;

			string transitionStateTo = $"state_{previousState}_to_{state}";
			BagComponent.PostStateMachineEvent(transitionStateTo);
		}

		public void Dispose()
		{
			BagComponent.Dispose();
		}
	}
}
