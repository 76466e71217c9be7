/*
 * Adds a lock button, a lock animation node and a tooltip holder beneath the dim overlay used by
 * the other progress-bar controls. Dimming works the same way: FastDim and FastUndim send
 * immediate events, while DimUiComponent and UndimUiComponent post "on" or "off" and return tasks.
 * A click on the lock button is forwarded as OnLockUiClicked. AnimateLockAsync posts "anim" to the
 * lock node and returns the resulting Task. The highlight methods have empty bodies.
 */
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
	[SceneResource("Palace/UiComponents/leavesLock.object")]
	public class PalaceProgressBarLockedUiControl : UiControl, ILeavesDimableWalkthroughComponent
	{
		public static class States
		{
			public const string Default = "default";
			public const string On = "on";
			public const string Off = "off";
			public const string Dimmed = "dimmed";
			public const string Up = "up";
			public const string Anim = "anim";
		}

		protected ControlNode                _dim;
		protected ButtonNode                 _leavesLockBtn;
		protected ControlNode                _lockOnLeaves;
		protected LinearLayoutGroupNode      _tooltipHolder;

		/// <summary>
		/// The layout group is exposed as a plain ContainerNode, so callers can add tooltip content
		/// without relying on its layout type.
		/// </summary>
		public ContainerNode TooltipHolder => _tooltipHolder;

		public event System.Action OnLockUiClicked;

		public PalaceProgressBarLockedUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// This handler is attached after base initialization, when _leavesLockBtn has already
			// been resolved by InitializeComponents.
			_leavesLockBtn.Clicked += () => OnLockUiClicked?.Invoke();
		}

		public void FastDim()
		{
			Dim_Dimmed();
		}

		public void FastUndim()
		{
			Dim_Default();
		}

		/// <summary>
		/// The awaitable form of LockOnLeaves_Anim. It sends the same "anim" event but passes the
		/// token and returns the Task.
		/// </summary>
		public Task AnimateLockAsync(CancellationToken token)
		{
			return _lockOnLeaves.PostStateMachineEventAsync("anim", token);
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

		public void LeavesLockBtn_Up()
		{
			_leavesLockBtn.StateMachine.SendEvent("up");
		}

		public void LockOnLeaves_On()
		{
			_lockOnLeaves.StateMachine.SendEvent("on");
		}

		public void LockOnLeaves_Anim()
		{
			_lockOnLeaves.StateMachine.SendEvent("anim");
		}

		public void LockOnLeaves_Off()
		{
			_lockOnLeaves.StateMachine.SendEvent("off");
		}

		/// <summary>
		/// The button, the lock node and the tooltip holder are all children of "dim", so "dim"
		/// must be found first. Dimming it therefore also covers them.
		/// </summary>
		protected override void InitializeComponents()
		{
			_dim = _sceneObject.FindById<ControlNode>("dim");
			_leavesLockBtn = _dim.FindById<ButtonNode>("leavesLockBtn");
			_lockOnLeaves = _dim.FindById<ControlNode>("lockOnLeaves");
			_tooltipHolder = _dim.FindById<LinearLayoutGroupNode>("tooltipHolder");
			base.InitializeComponents();
		}
	}
}
