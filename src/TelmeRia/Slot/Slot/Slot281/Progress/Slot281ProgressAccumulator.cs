/*
 * Tracks one accumulator's step from the server's progressive states and turns it into scene
 * animations. SetProgressState must run before the action getters, because it stores the previous
 * step, the current step and the win flag. The activate and win actions post a state_N event for
 * the current step to the background node. They post the same event to the sound node only when
 * the step changed and is not zero. Scene nodes are looked up lazily, on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.Slot.Slot273.Progress.Accumulator;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot281.Progress
{
	public class Slot281ProgressAccumulator : ISlot237ProgressAccumulatorProgressData, ISlot237ProgressAccumulator<Slot237ProgressData>, ISlot273ProgressAccumulatorProgressData, ISlot273ProgressAccumulator<Slot237ProgressData>
	{
		private readonly ISlot237ChestConfig _config;

		private readonly Lazy<ControlNode> _animation;

		private readonly Lazy<ControlNode> _background;

		private readonly Lazy<ControlNode> _sound;

		/// <summary>
		/// Last step read from the data; it starts at 0 and becomes _prevStep on the next
		/// SetProgressState.
		/// </summary>
		private int _currentStep;

		private int _prevStep;

		public int Index { get; }

		public bool IsWinState { get; private set; }

		public bool IsUpdatedState { get; private set; }

		/// <summary>
		/// Index selects this accumulator's entry in both the config's wild id list and its
		/// progressive id list, so it must be in range for both.
		/// </summary>
		public int WildId => _config.ChestWildIds[Index];

		private int ProgressiveId => _config.ChestProgressiveIds[Index];

		public Slot281ProgressAccumulator(ISlotSceneProvider scene, ISlot237ChestConfig config, int accumulatorId)
		{
			_config = config;
			Index = accumulatorId;
			_background = new Lazy<ControlNode>(() => scene.SlotScene.FindById<ControlNode>("bg"));
			_animation = new Lazy<ControlNode>(() => scene.SlotScene.FindById<ControlNode>("update_progress_anim"));
			_sound = new Lazy<ControlNode>(() => scene.SlotScene.FindById<ControlNode>("volcano_sound"));
		}

		public AbstractIntervalAction GetActivateAction()
		{
			return GetAnimationWithSound(_currentStep);
		}

		public AbstractIntervalAction GetWinAction()
		{
			return GetAnimationWithSound(_currentStep);
		}

		private AbstractIntervalAction GetAnimationWithSound(int index)
		{
			// Sound plays only on a real change. For example, previous 2 and current 3 posts
			// state_3 to the sound node, while previous 3 and current 3, or a current step of 0,
			// gives an empty action. The index argument only names the event; the check reads the
			// fields.
			AbstractIntervalAction soundAction = ((_currentStep == _prevStep || _currentStep == 0) ? new EmptyIntervalAction() : _sound.Value.PostStateMachineEventAndWait($"state_{index}"));
			AbstractIntervalAction backgroundAction = _background.Value.PostStateMachineEventAndWait($"state_{index}");
			return new ParallelInterval(backgroundAction, soundAction);
		}

		public AbstractIntervalAction GetUpdateAction()
		{
			return _animation.Value.PostStateMachineEventAndWait("show");
		}

		public AbstractIntervalAction GetResetAction()
		{
			return _background.Value.PostStateMachineEventAndWait("state_0");
		}

		public AbstractIntervalAction GetDimmedAction()
		{
			return new EmptyIntervalAction();
		}

		public void SetProgressState(Slot237ProgressData data)
		{
			_prevStep = _currentStep;
			_currentStep = ParseStep(data);
			// True whenever the step differs from the one stored by the previous call.
			IsUpdatedState = !(_prevStep == _currentStep);
		}

		/// <summary>
		/// A null or empty state list, or no state with this ProgressiveId, gives step 0 and leaves
		/// IsWinState as it was.
		/// </summary>
		private int ParseStep(Slot237ProgressData data)
		{
			if (!TryGetProgressiveState(data.ProgressiveStates, ProgressiveId, out var state))
			{
				return 0;
			}
			int step = state.currentProgress;
			// After a win, the next update starts over. With size 5, progress 5 sets IsWinState;
			// the following call forces step 0 whatever progress the server still reports, and
			// clears the flag whenever the size is above zero.
			if (IsWinState)
			{
				step = 0;
			}
			IsWinState = step >= state.progressiveSize;
			return step;
		}

		public bool TryGetProgressiveState(IList<ProgressiveState> states, int id, out ProgressiveState state)
		{
			if (states.IsNullOrEmpty())
			{
				state = null;
				return false;
			}
			// If the server sends several states with the same id, the first match is used.
			state = states.FirstOrDefault((ProgressiveState i) => i.id == id);
			return state != null;
		}
	}
}
