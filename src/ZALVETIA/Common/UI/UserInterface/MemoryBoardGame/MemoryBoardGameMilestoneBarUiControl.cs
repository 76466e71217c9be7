/*
 * Wraps a milestone progress bar scene object, resolving its child nodes once in
 * InitializeComponents and then driving them by sending string events to each node's state
 * machine. SetProgressAsync animates the bar from its current value to a target while the wave and
 * glow effects are shown, then hides them. Placeholder and MilestoneSize expose the progress
 * holder container and its width, so every member depends on InitializeComponents having run
 * first.
 */
using System;
using System.Threading;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

using Monosyne.Ext;
using Monosyne.Fsm;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
	[DynamicSceneResource("{GrowingFortunes}/MemoryBoardGameBoard/milestoneBar.object", SceneAspect.None)]
	public class MemoryBoardGameMilestoneBarUiControl : UiControl
	{
		protected Monosyne.Scene.V3.Layout.BoundsLayoutElementNode _milestone;
		protected Monosyne.Scene.V3.Widgets.ProgressBarNode _milestoneBar;
		protected Monosyne.Scene.V3.ControlNode _waveAnimation;
		protected Monosyne.Scene.V3.ControlNode _progressGlow;
		protected Monosyne.Scene.V3.ContainerNode _progressHolder;
		protected Monosyne.Scene.V3.ControlNode _faceAnim;
		public Monosyne.Scene.V3.ContainerNode Placeholder
		{
		    get { return _progressHolder; }
		}

		/// <summary>
		/// Read from the holder's bounding rect on every access, so the width reflects the layout
		/// at the moment of the call rather than a cached value.
		/// </summary>
		public int MilestoneSize => _progressHolder.BoundingRect.Size().Width;

		/// <summary>
		/// Every progress animation uses this same fixed duration, whatever the distance between
		/// the old and new values.
		/// </summary>
		private const int ProgressAnimationDuration = 1000;
		
		public MemoryBoardGameMilestoneBarUiControl(AbstractNode rootNode): base(rootNode) {}

		/// <summary>
		/// The animation starts from the bar's current numeric value, so successive calls continue
		/// from wherever the previous one left the bar. If the token is cancelled, the method
		/// returns before the hide events, which leaves the wave and glow in their shown state.
		/// </summary>
		public async void SetProgressAsync(float currentProgress, CancellationToken cancellationToken)
		{
			var progressAnimation = ActionHelpers.GetAnimateProgressBarValueAction(_milestoneBar, _milestoneBar.Numeric.Value, currentProgress, ProgressAnimationDuration);

			WaveAnimation_Show();
			ProgressGlow_Show();
			await ActionHelpers.StartActionAsync(_milestoneBar, progressAnimation, cancellationToken);
			if (cancellationToken.IsCancellationRequested)
				return;
			WaveAnimation_Hide();
			ProgressGlow_Hide();
		}
		
		public void WaveAnimation_Hide()
		{
			_waveAnimation.StateMachine.SendEvent(States.Hide);
		}

		public void WaveAnimation_Show()
		{
			_waveAnimation.StateMachine.SendEvent(States.Show);
		}

		public void ProgressGlow_Hide()
		{
			_progressGlow.StateMachine.SendEvent(States.Hide);
		}

		public void ProgressGlow_Show()
		{
			_progressGlow.StateMachine.SendEvent(States.Show);
		}

		public void FaceAnim_Default()
		{
			_faceAnim.StateMachine.SendEvent(States.Default);
		}

		public void FaceAnim_Anim()
		{
			_faceAnim.StateMachine.SendEvent(States.Anim);
		}


		public static class States
		{
			public const string Hide = "hide";
			public const string Show = "show";
			public const string Default = "default";
			public const string Anim = "anim";
		}

		/// <summary>
		/// Each lookup searches under a node found earlier, so _milestone must be resolved before
		/// the bar, and the bar before its four children; the base call comes after all fields are
		/// set.
		/// </summary>
		protected override void InitializeComponents()
		{
			_milestone = _sceneObject.FindById<BoundsLayoutElementNode>("milestone");
			_milestoneBar = _milestone.FindById<ProgressBarNode>("milestoneBar");
			_waveAnimation = _milestoneBar.FindById<ControlNode>("waveAnimation");
			_progressGlow = _milestoneBar.FindById<ControlNode>("progressGlow");
			_progressHolder = _milestoneBar.FindById<ContainerNode>("progressHolder");
			_faceAnim = _milestoneBar.FindById<ControlNode>("faceAnim");

			base.InitializeComponents();
		}
	}
}
