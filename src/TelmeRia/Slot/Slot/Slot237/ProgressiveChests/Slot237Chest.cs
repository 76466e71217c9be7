/*
 * Drives one progressive chest on screen. It builds per-step animation sets from the
 * chest_{ChestId} scene node and parses this chest's progressive state from each spin response
 * into a current and a previous step. Step animations play through a single ActionActivator.
 * Initialize has to run before any step is used. ParseProgressiveStates has to run before
 * SetChestStep or GetWinAnimation, because both read the win flag and the step indices it sets.
 * Coin flights toward the chest are handed to the flying-object activator.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot125;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions;
using TelmeRia.Shared;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot237.ProgressiveChests {
	internal class Slot237Chest : ISlotChest {
		private readonly int _progressiveId;
		private readonly ActionActivator _actionActivator;

		protected int _currentStep;
		protected int _prevStep;
		protected bool _isChestWin;

		private readonly AbstractNode _chestHolder;

		private Slot125FlyingObjectActivatorBase _flyingObjectActivator;
		public int ChestId { get; }
		public int WildId { get; }

		private const string StepPattern = "step_{0}";

		/// <summary>
		/// Returned by GetSubstituteDelay; the chest component wraps it in a DelayAction before
		/// each wild substitution.
		/// </summary>
		protected virtual int DelayBeforeSubstitute => 200;

		protected virtual string ChestSceneName => "chest_" + ChestId;
		protected readonly List<IChestStep> _steps = new List<IChestStep>();

		public Slot237Chest(AbstractNode chestHolder, Slot125FlyingObjectActivatorBase flyingObjectActivator, int chestId, int progressiveId, int wildId)
		{
			_chestHolder = chestHolder;
			_progressiveId = progressiveId;
			_actionActivator = new ActionActivator(chestHolder.Game.FramePulse);
			_flyingObjectActivator = flyingObjectActivator;
			ChestId = chestId;
			WildId = wildId;
		}

		public void Initialize() {
			var chestScene = _chestHolder.FindById(ChestSceneName);
			var nodes = chestScene.FindAllByPattern<AbstractNode>(StepPattern);

			for (var i = 0; i < nodes.Count; i++) {
				_steps.Add(GetChestStep(chestScene, i));	
			}
		}

		protected virtual IChestStep GetChestStep(AbstractNode scene, int stepIndex) {
			var step = new Slot237ChestStep(scene, stepIndex);
			step.Initialize();
			return step;
		}

		public virtual int GetSubstituteDelay() {
			return DelayBeforeSubstitute;
		}

		public void ParseProgressiveStates(SpinResponse response) {
			var state = response.GetProgressiveState(_progressiveId);
			var newCurrentProgress = state.currentProgress;
			// A full chest counts as a win and restarts at step 0 in the same call. Example with
			// size 5, moving from step 3 to progress 5: _prevStep becomes 3, _currentStep 0 and
			// _isChestWin true, so the win animation comes from step 3.
			_isChestWin = newCurrentProgress >= state.progressiveSize;
			if (_isChestWin) {
				newCurrentProgress = 0;
			}
			_prevStep = _currentStep;
			_currentStep = newCurrentProgress;
		}

		public virtual AbstractIntervalAction SetChestStep(bool action = false) {
			// On a win no activate action runs here, and GetWinAnimation supplies the win instead.
			// The step animation plays on the chest's own activator, so the returned action is
			// only an empty placeholder.
			if (!_isChestWin) {
				ExecuteAction(_steps[_currentStep].ActivateAction);
			}

			return new EmptyIntervalAction(0);
		}

		public AbstractIntervalAction GetWinAnimation() {
			if (_isChestWin) {
				return _steps[_prevStep].WinAction;
			}

			return new EmptyIntervalAction(0);
		}

		public virtual AbstractIntervalAction GetUpdateAnimation() {
			return _steps[_currentStep].UpdateAnimation;
		}

		public virtual void ResetChest() {
			// Plays the previous step's reset and then the current step's activation. It then
			// zeroes both indices, so the next parse records step 0 as the previous step.
			ExecuteAction(new SequenceInterval(_steps[_prevStep].ResetAction, _steps[_currentStep].ActivateAction));
			_prevStep = _currentStep = 0;
		}

		/// <summary>
		/// Stopping first makes a new action replace whatever the chest was still playing rather
		/// than overlap it.
		/// </summary>
		protected void ExecuteAction(AbstractAction action) {
			_actionActivator.Stop();
			_actionActivator.Action = action;
			_actionActivator.Start();
		}

		public void StartFlying(int reelIndex, int lineIndex, Action onFlyEnded = null) {
			_flyingObjectActivator.StartFlying(0, reelIndex, lineIndex, null, onFlyEnded);
		}
	}
}
