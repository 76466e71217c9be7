/*
 * Popup showing a coin amount with collect and close buttons. InitializeComponents finds the
 * buttons and the coin label by id in the scene object. Initialize then writes the amount and
 * makes the collect button close the popup with Unit.Nothing. The *_Up methods send the "up" event
 * to a button's state machine.
 */
using ZALVETIA.Common.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.OneConnect
{
    [SceneResourceAttribute("Popups/OneConnectCongratulation/scene.object", SceneAspect.V3)]
	public class IxroLixPopup : PopupV3<Unit>
	{
		#region States

		public static class States
		{
			/// <summary>
			/// Event name sent to a button state machine.
			/// </summary>
			public const string Up = "up";
		}

		#endregion

		#region Fields

		protected ButtonNode _collectBtn;
		protected ButtonNode _closeBtn;
		protected BitmapTextNode _oneConnectCoinsTxt;

		#endregion

		#region Initialization

		public IxroLixPopup(ContainerNode node)
			: base(node)
		{ }

		/// <summary>
		/// Each call adds another Clicked handler, so calling it more than once would close the
		/// popup several times per click. The fields it uses are assigned in InitializeComponents.
		/// </summary>
		public void Initialize(long coins)
		{
			_oneConnectCoinsTxt.TextRenderer.Text = coins.ToCommaSeparatedString();
			_collectBtn.Clicked += () => Close(Unit.Nothing);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Drives only the button's visual state machine. Closing comes from the Clicked handler
		/// set in Initialize.
		/// </summary>
		public void CollectBtn_Up()
		{
			_collectBtn.StateMachine.SendEvent(States.Up);
		}

		public void CloseBtn_Up()
		{
			_closeBtn.StateMachine.SendEvent(States.Up);
		}

		#endregion

		#region Interface Methods

		protected override void InitializeComponents()
		{
			// Looked up before base.InitializeComponents runs.
			_collectBtn = _sceneObject.FindById<ButtonNode>("CollectBtn");
			_closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
			_oneConnectCoinsTxt = _sceneObject.FindById<BitmapTextNode>("oneConnectCoinsTxt");

			base.InitializeComponents();
		}

		#endregion
	}
}
