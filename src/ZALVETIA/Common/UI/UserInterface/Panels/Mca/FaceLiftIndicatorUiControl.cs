/*
 * Wraps one page indicator dot from its own scene object. The bounds layout container is exposed
 * so a group can move it into its indicator row, and the dot's look is switched by sending up, off
 * or on to its button's state machine.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Panels.Mca
{
	[SceneResource("Panels/MCA/sceneBannerIndicatorFace.object")]
	[NotUniquePerMoment(10)]
	public class FaceLiftIndicatorUiControl : UiControl
	{
		public static class States
		{
			public const string Up = "up";
			public const string Off = "off";
			public const string On = "on";
		}

		protected BoundsLayoutElementNode _nodeContainer;

		protected ButtonNode _indicatorFace;

		public BoundsLayoutElementNode BoundsLayout => _nodeContainer;

		public FaceLiftIndicatorUiControl(AbstractNode node) : base(node)
		{
		}

		#region Node triggers

		public void IndicatorFace_Up()
		{
			_indicatorFace.StateMachine.SendEvent("up");
		}

		public void IndicatorFace_Off()
		{
			_indicatorFace.StateMachine.SendEvent("off");
		}

		public void IndicatorFace_On()
		{
			_indicatorFace.StateMachine.SendEvent("on");
		}

		#endregion

		protected override void InitializeComponents()
		{
			// The dot button is searched under NodeContainer, so that container has to be found
			// first.
			_nodeContainer = _sceneObject.FindById<BoundsLayoutElementNode>("NodeContainer");
			_indicatorFace = _nodeContainer.FindById<ButtonNode>("IndicatorFace");

			base.InitializeComponents();
		}
	}
}
