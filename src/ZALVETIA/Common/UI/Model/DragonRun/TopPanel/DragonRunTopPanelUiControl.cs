/*
 * Binds the time pressure game's top panel: the prize panel's progress bar, the bar's checkpoint
 * holder and face animation, and the reward title and prize line. Progress is set either at once
 * or through an animated action that runs from the bar's current value over a fixed duration. The
 * checkpoint holder and prize line are exposed so that other code can place checkpoint and reward
 * items in them.
 */
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.Model.DragonRun.TopPanel
{
	[SceneResource("DragonRun/TimePressureGame/topPanel.object", SceneAspect.Default)]
	public class DragonRunTopPanelUiControl : UiControl
	{
		protected Monosyne.Scene.V3.ControlNode _prizePanel;
		protected Monosyne.Scene.V3.Widgets.ProgressBarNode _progressBar;
		protected Monosyne.Scene.V3.ControlNode _rewardStates;
		protected Monosyne.Scene.V3.ContainerNode _progressHolder;
		protected Monosyne.Scene.V3.ControlNode _faceAnim;
		protected Monosyne.Scene.V3.ControlNode _boardsTimerRewardTitle;
		protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _prizeLine;

		public Monosyne.Scene.V3.ContainerNode CheckpointHolder => _progressHolder;
		public Monosyne.Scene.V3.Layout.LinearLayoutGroupNode RewardArea => _prizeLine;

		/// <summary>
		/// Every animated progress change uses this one fixed duration, however far the value
		/// moves.
		/// </summary>
		private readonly int _progressUpdateAnimationDuration = 1000;

		public DragonRunTopPanelUiControl(Monosyne.Scene.V3.AbstractNode rootNode) : base(rootNode) { }

		public void SetProgressWithoutAnimation(float value)
		{
			_progressBar.Numeric.Value = value;
		}

		public Task SetProgressAnimated(float value)
		{
			// The animation starts from the bar's current numeric value. A bar at 0.3 moved to 0.8
			// therefore animates from 0.3 and does not jump back first.
			Monosyne.Actions.AbstractAction action = ActionHelpers.GetAnimateProgressBarValueAction(_progressBar, _progressBar.Numeric.Value, value, _progressUpdateAnimationDuration);
			return ActionHelpers.StartActionAsync(_progressBar, action);
		}

		public void FaceAnim_Default() => _faceAnim.StateMachine.SendEvent(States.Default);
		public void FaceAnim_Anim() => _faceAnim.StateMachine.SendEvent(States.Anim);

		protected override void InitializeComponents()
		{
			// Lookups run from outer to inner nodes, so the progress bar and reward states must be
			// found before the nodes nested under them.
			_prizePanel = _sceneObject.FindById<Monosyne.Scene.V3.ControlNode>("prizePanel");
			_progressBar = _prizePanel.FindById<Monosyne.Scene.V3.Widgets.ProgressBarNode>("progressBar");
			_rewardStates = _prizePanel.FindById<Monosyne.Scene.V3.ControlNode>("rewardStates");
			_progressHolder = _progressBar.FindById<Monosyne.Scene.V3.ContainerNode>("progressHolder");
			_faceAnim = _progressBar.FindById<Monosyne.Scene.V3.ControlNode>("faceAnim");
			_boardsTimerRewardTitle = _rewardStates.FindById<Monosyne.Scene.V3.ControlNode>("boardsTimerRewardTitle");
			_prizeLine = _rewardStates.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("prizeLine");
			base.InitializeComponents();
		}

		public static class States
		{
			public const string Default = "default";
			public const string Anim = "anim";
		}
	}
}
