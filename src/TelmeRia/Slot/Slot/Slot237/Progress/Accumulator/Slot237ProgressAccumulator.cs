/*
 * Tracks the fill level of one progressive chest and supplies the scene animations for its current
 * step. SetProgressState reads the server's progress for this chest's progressive id, turns it
 * into a step index and keeps the previous one. The Get*Action methods look up animations for
 * those indices in a step list that is built from the scene on first use. IsWinState carries over
 * between calls: the call that follows a win forces the step back to zero.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot237.Progress.Accumulator {
	public class Slot237ProgressAccumulator : ISlot237ProgressAccumulatorProgressData, ISlot237ProgressAccumulator<Slot237ProgressData> {
		private const string StepPattern = "step_{0}";

		private readonly ISlotSceneProvider _slotSceneProvider;
		private readonly ISlot237ChestConfig _accumulatorConfig;

		/// <summary>
		/// Built on the first Get*Action call, not in the constructor, so the chest_{Index} node
		/// only has to exist in the slot scene by then.
		/// </summary>
		protected readonly System.Lazy<List<Slot237AccumulatorStep>> Steps;

		protected int _currentStep;
		protected int _prevStep;

		public int WildId => _accumulatorConfig.ChestWildIds[Index];
		private int ProgressiveId => _accumulatorConfig.ChestProgressiveIds[Index];
		private string AccumulatorSceneName => $"chest_{Index}";

		public int Index { get; }

		public bool IsWinState { get; private set; }
		public bool IsUpdatedState { get; private set; }

		public Slot237ProgressAccumulator(ISlotSceneProvider slotSceneProvider, ISlot237ChestConfig accumulatorConfig, int accumulatorId) {
			_slotSceneProvider = slotSceneProvider;
			_accumulatorConfig = accumulatorConfig;
			Index = accumulatorId;
			Steps = new System.Lazy<List<Slot237AccumulatorStep>>(InitAccumulatorSteps);
		}

		public virtual AbstractIntervalAction GetActivateAction() {
			return Steps.Value[_currentStep].ActivateAction;
		}

		public virtual AbstractIntervalAction GetWinAction() {
			return Steps.Value[_prevStep].WinAction;
		}

		public virtual AbstractIntervalAction GetUpdateAction() {
			return Steps.Value[_currentStep].UpdateAnimation;
		}

		public virtual AbstractIntervalAction GetResetAction() {
			return Steps.Value[_currentStep].ResetAction;
		}

		/// <summary>
		/// IsUpdatedState is true only when the step index changed: steps 2 then 3 give true, and 3
		/// then 3 give false.
		/// </summary>
		public void SetProgressState(Slot237ProgressData data) {
			_prevStep = _currentStep;
			_currentStep = ParseStep(data);
			IsUpdatedState = _prevStep != _currentStep;
		}

		private int ParseStep(Slot237ProgressData data)
		{
			TryGetProgressiveState(data.ProgressiveStates, ProgressiveId, out var state);
			var currentProgress = state.currentProgress;

			// Example with progressiveSize 5: progress 5 sets IsWinState and returns step 5. On
			// the next call the win flag forces progress to 0, so the step is 0 and IsWinState
			// becomes false for a positive size, whatever the server reports.
			if (IsWinState) {
				currentProgress = 0;
			}

			IsWinState = currentProgress >= state.progressiveSize;
			// The raw progress value is used as the step index, so Steps needs an entry for every
			// progress value the Get methods will be asked for.
			return currentProgress;
		}

		private List<Slot237AccumulatorStep> InitAccumulatorSteps() {
			
			var steps = new List<Slot237AccumulatorStep>();
			var accumulatorScene = _slotSceneProvider.SlotScene.FindById<AbstractNode>(AccumulatorSceneName);

			// One step is created per matched node, and steps are indexed by position 0..Count-1;
			// the matched nodes themselves are not passed on.
			var nodes = accumulatorScene.FindAllByPattern<AbstractNode>(StepPattern);
			
			
			for (var i = 0; i < nodes.Count; i++) {
				steps.Add(CreateChestStep(accumulatorScene, i));
			}

			return steps;
		}

		private Slot237AccumulatorStep CreateChestStep(AbstractNode scene, int stepIndex) {
			var step = new Slot237AccumulatorStep(scene, stepIndex);
			step.Initialize();
			return step;
		}

		/// <summary>
		/// Returns false with a null state for a null or empty list. Otherwise it returns the first
		/// state whose id matches, or false with null when none does.
		/// </summary>
		public static bool TryGetProgressiveState(IList<ProgressiveState> states, int id, out ProgressiveState state)
		{
			if (states.IsNullOrEmpty())
			{
				state = null;
				return false;
			}

			state = states.FirstOrDefault(i => i.id == id);
			return state != null;
		}
	}
}
