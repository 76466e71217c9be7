/*
 * Wraps a horizontal scrollbar scene object. InitializeComponents walks from scrollBarHorizontal
 * to scrollBarContainer to scrollBar, and the Scrollbar property exposes that last node for
 * callers to drive.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using static Monosyne.Ext.NodeExtensions;
using static Monosyne.Components.ComponentRemoveMode;

namespace ZALVETIA.Common.UI.UserInterface.Challenges2
{
	/// <summary>
	/// Editor Class for the Challenges2ExtendedScrollbar Object<br />
	/// Single State Machine - no need for states
	/// </summary>
	[SceneResource("DailyQuests/BattlePassPopups/scrollBarHorizontal.object")]
	public class Challenges2ExtendedScrollbarUiControl : UiControl
	{
		#region References
		
		protected ControlNode _scrollBarHorizontal;
		protected ControlNode _scrollBarContainer;
		protected NinePatchScrollBarNode _scrollBar;

		/// <summary>
		/// Null until InitializeComponents has run, because the backing field is assigned nowhere
		/// else.
		/// </summary>
		public NinePatchScrollBarNode Scrollbar => _scrollBar;

		public Challenges2ExtendedScrollbarUiControl(ContainerNode rootNode) : base(rootNode)
		{
		}

		#endregion
		
		#region Component Initialization

		protected override void InitializeComponents()
		{
			// Fetch Node References
			_scrollBarHorizontal = _sceneObject.FindById<ControlNode>("scrollBarHorizontal");
			_scrollBarContainer = _scrollBarHorizontal.FindById<ControlNode>("scrollBarContainer");
			// Each lookup starts from the node found just before it, so the three ids must stay
			// nested in this order in the scene object.
			_scrollBar = _scrollBarContainer.FindById<NinePatchScrollBarNode>("scrollBar");
			base.InitializeComponents();
		}

		#endregion
	}
}
