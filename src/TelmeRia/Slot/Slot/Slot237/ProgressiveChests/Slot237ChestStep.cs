/*
 * Holds the named animations of one chest step, looked up by state name on the step_{n} child of a
 * chest node. The child is found in the constructor, while the actions stay null until Initialize
 * runs.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Actions;

using Monosyne.Ext;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot237.ProgressiveChests {
	internal class Slot237ChestStep : IChestStep {
		private const string StepPattern = "step_{0}";

		private readonly AbstractNode _scene;
		private readonly int _stepIndex;

		protected readonly AbstractNode _stepScene;
		
		public AbstractIntervalAction ActivateAction { get; private set; }
		public AbstractIntervalAction AnimAction { get; private set; }
		public AbstractIntervalAction ResetAction { get; private set; }
		public AbstractIntervalAction UpdateAnimation { get; private set; }
		public AbstractIntervalAction WinAction { get; private set; }
		public AbstractIntervalAction DimmedAction { get; private set; }
		
		public Slot237ChestStep(AbstractNode scene, int stepIndex) {
			_scene = scene;
			_stepScene = scene.FindById(string.Format(StepPattern, stepIndex));
			_stepIndex = stepIndex;
		}

		public void Initialize() {
			WinAction = GetAnimation(_stepScene, "win");
			AnimAction = GetAnimation(_stepScene, "anim");
			ResetAction = GetAnimation(_stepScene, "static");
			DimmedAction = GetAnimation(_stepScene, "dimmed");
			UpdateAnimation = GetAnimation(_stepScene, "update_coins");
			// Unlike the other actions, the activate action is read from the chest node itself
			// under the step's node name, not from the step child.
			ActivateAction = GetAnimation(_scene, string.Format(StepPattern, _stepIndex));
		}

		/// <summary>
		/// Virtual so a subclass can change how a state name maps to an action.
		/// </summary>
		protected virtual AbstractIntervalAction GetAnimation(AbstractNode scene, string state) {
			return scene.GetAnimation(state);
		}
	}
}
