/*
 * Wraps a retry button inside a dim overlay. The dim node follows the same pattern as the other
 * progress-bar controls: immediate "dimmed" or "default" events for the fast methods, and posted
 * "on" or "off" events returning tasks for the walkthrough methods. A click on the retry button is
 * forwarded as OnRetryClicked. The highlight methods have empty bodies.
 */
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
	[SceneResource("Palace/UiComponents/leavesRetryBtn.object")]
	public class PalaceProgressBarRetryUiControl : UiControl, ILeavesDimableWalkthroughComponent
	{
		public static class States
		{
			public const string Default = "default";
			public const string On = "on";
			public const string Off = "off";
			public const string Dimmed = "dimmed";
			public const string Up = "up";
		}

		protected ControlNode   _dim;
		protected ButtonNode    _leavesRetryBtn;

		public event System.Action OnRetryClicked;

		public PalaceProgressBarRetryUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Subscribers are null-checked, so a click before anyone subscribes to OnRetryClicked
			// does nothing.
			_leavesRetryBtn.Clicked += () => OnRetryClicked?.Invoke();
		}

		public void FastDim()
		{
			Dim_Dimmed();
		}

		public void FastUndim()
		{
			Dim_Default();
		}

		public Task DimUiComponent(CancellationToken token)
		{
			return _dim.PostStateMachineEventAsync("on", token);
		}

		public Task UndimUiComponent(CancellationToken token)
		{
			return _dim.PostStateMachineEventAsync("off", token);
		}

		public void HighlightComponent()
		{
		}

		public void UnhighlightComponent()
		{
		}

		public void Dim_Default()
		{
			_dim.StateMachine.SendEvent("default");
		}

		public void Dim_On()
		{
			_dim.StateMachine.SendEvent("on");
		}

		public void Dim_Off()
		{
			_dim.StateMachine.SendEvent("off");
		}

		public void Dim_Dimmed()
		{
			_dim.StateMachine.SendEvent("dimmed");
		}

		/// <summary>
		/// Sends "up" to the button's own state machine. The dim state is left unchanged.
		/// </summary>
		public void LeavesRetryBtn_Up()
		{
			_leavesRetryBtn.StateMachine.SendEvent("up");
		}

		/// <summary>
		/// The retry button is searched for under "dim", so "dim" must be resolved first. The
		/// button's field is only valid after this method runs.
		/// </summary>
		protected override void InitializeComponents()
		{
			_dim = _sceneObject.FindById<ControlNode>("dim");
			_leavesRetryBtn = _dim.FindById<ButtonNode>("leavesRetryBtn");
			base.InitializeComponents();
		}
	}
}
