/*
 * Controls a dim overlay for a loading indicator through the state machine of a single "dim" node.
 * FastDim and FastUndim send "dimmed" or "default" at once without waiting. DimUiComponent and
 * UndimUiComponent post "on" or "off" and return a Task that carries the caller's cancellation
 * token. The highlight methods have empty bodies.
 */
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
	[SceneResource("Palace/UiComponents/leavesLoading.object")]
	public class PalaceProgressBarLoadingUiControl : UiControl, ILeavesDimableWalkthroughComponent
	{
		public static class States
		{
			public const string Default = "default";
			public const string On = "on";
			public const string Off = "off";
			public const string Dimmed = "dimmed";
		}

		protected ControlNode _dim;

		public PalaceProgressBarLoadingUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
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
		/// Unlike FastDim, this returns the posted event's Task so a walkthrough can await the
		/// transition or cancel it through the token.
		/// </summary>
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
		/// "dim" is looked up from the scene root before base initialization, and every method here
		/// depends on it.
		/// </summary>
		protected override void InitializeComponents()
		{
			_dim = _sceneObject.FindById<ControlNode>("dim");
			base.InitializeComponents();
		}
	}
}
