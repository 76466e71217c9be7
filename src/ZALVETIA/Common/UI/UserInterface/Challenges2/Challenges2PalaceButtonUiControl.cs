/*
 * Wraps the palace button scene object and drives its look by sending string events to the state
 * machines of its nodes. InitializeComponents finds the nodes by id, so the other methods work
 * only after it has run. The show and hide indicator methods bundle three changes: the count text,
 * the quantity badge state and the build button state.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Extensions;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Challenges2 {
	[SceneResource ("DailyQuests/PalaceButton/palaceBtn.object", SceneAspect.Unknown)]
	public class Challenges2PalaceButtonUiControl : UiControl {
		
		protected ControlNode _btnState;
		protected ButtonNode _btnBuild;
		protected ControlNode _quantityItem;
		protected BitmapTextNode _amountTxt;

		public ButtonNode BuildButton {
			get { return _btnBuild; }
		}

		public Challenges2PalaceButtonUiControl (AbstractNode rootNode) : base (rootNode) {}

		/// <summary>
		/// The text is set before the badge switches to its quantity state. For example, an amount
		/// of 3 shows "3" and puts the button in up_build.
		/// </summary>
		public void ShowBuildItemsIndicator (int amount) {
			_amountTxt.TextRenderer.Text = amount.ToString ();
			QuantityItem_Quantity ();
			BtnBuild_UpBuild ();
		}

		/// <summary>
		/// The last amount text is left as it was; only the badge and button states change.
		/// </summary>
		public void HideBuildItemsIndicator () {
			QuantityItem_Empty ();
			BtnBuild_Up ();
		}

		public void BtnState_Hide () {
			_btnState.StateMachine.SendEvent (States.Hide);
		}

		public void BtnState_Show () {
			_btnState.StateMachine.SendEvent (States.Show);
		}

		public void BtnBuild_Up () {
			_btnBuild.StateMachine.SendEvent (States.Up);
		}

		public void BtnBuild_Dis () {
			_btnBuild.StateMachine.SendEvent (States.Dis);
		}

		public void BtnBuild_UpBuild () {
			_btnBuild.StateMachine.SendEvent (States.UpBuild);
		}

		public void BtnBuild_DisBuild () {
			_btnBuild.StateMachine.SendEvent (States.DisBuild);
		}

		public void QuantityItem_Empty () {
			_quantityItem.StateMachine.SendEvent (States.Empty);
		}

		public void QuantityItem_Quantity () {
			_quantityItem.StateMachine.SendEvent (States.Quantity);
		}

		/// <summary>
		/// btnBuild and quantityItem are looked up under btnState, and amountTxt under
		/// quantityItem. The base call comes after the fields are set.
		/// </summary>
		protected override void InitializeComponents () {
			
			_btnState = _sceneObject.FindById<ControlNode> ("btnState");
			_btnBuild = _btnState.FindById<ButtonNode> ("btnBuild");
			_quantityItem = _btnState.FindById<ControlNode> ("quantityItem");
			_amountTxt = _quantityItem.FindById<BitmapTextNode> ("amountTxt");
			
			base.InitializeComponents ();
		}

		/// <summary>
		/// Each method sends exactly one of these event names.
		/// </summary>
		public static class States {
			public const string Hide = "hide";
			public const string Show = "show";
			public const string Up = "up";
			public const string Dis = "dis";
			public const string UpBuild = "up_build";
			public const string DisBuild = "dis_build";
			public const string Empty = "empty";
			public const string Quantity = "quantity";
		}

	}
}
