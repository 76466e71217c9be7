/*
 * Presents the reel travelers welcome popup. Callers supply its background, logo and character
 * images as web image nodes, which are appended to their holders. The close button and the let's
 * go button both call Close, so neither gives a distinct result, and the popup's result type is
 * Unit.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.ReelTravelers
{
	[SceneResource("ReelTravelers/WellcomePopup/sceneMain.object")]
	public class ReelTravelersWelcomePopupUiControl : PopupV3Layout<Unit>
	{
		protected ControlNode _popUp;
		protected ContainerNode _background;
		protected ContainerNode _logo;
		protected ContainerNode _character;
		protected Monosyne.Scene.V3.Widgets.ButtonNode _btnLetsGo;
		protected Monosyne.Scene.V3.Widgets.ButtonNode _closeBtn;

		public ReelTravelersWelcomePopupUiControl(ContainerNode node) 
		: base(node)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Both buttons are wired to Close after the base initialization. Pressing either one
			// closes the popup the same way.
			_closeBtn.Clicked += Close;
			_btnLetsGo.Clicked += Close;
		}

		/// <summary>
		/// Each call appends another child, so calling a setter twice stacks two images in the same
		/// holder.
		/// </summary>
		public void SetBackgroundImage(WebImageNode imgNode)
		{
			_background.AddChild(imgNode);
		}

		public void SetLogoImage(WebImageNode imgNode)
		{
			_logo.AddChild(imgNode);
		}

		public void SetCharacterImage(WebImageNode imgNode)
		{
			_character.AddChild(imgNode);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		public static class States
		{
			public const string Show = "show";
			public const string Hide = "hide";
			public const string Up = "up";
			public const string Dis = "dis";
		}

		/// <summary>
		/// These helpers send events to the popup and button state machines, using the same
		/// literals listed in States.
		/// </summary>
		public void PopUp_Show() { _popUp.StateMachine.SendEvent("show"); }

		public void PopUp_Hide() { _popUp.StateMachine.SendEvent("hide"); }

		public void BtnLetsGo_Up() { _btnLetsGo.StateMachine.SendEvent("up"); }

		public void CloseBtn_Up() { _closeBtn.StateMachine.SendEvent("up"); }

		public void CloseBtn_Dis() { _closeBtn.StateMachine.SendEvent("dis"); }

		/// <summary>
		/// _popUp is resolved first because every other node is searched beneath it. The base setup
		/// runs only after all lookups.
		/// </summary>
		protected override void InitializeComponents()
		{
			_popUp = _sceneObject.FindById<ControlNode>("popUp");
			_background = _popUp.FindById<ContainerNode>("background");
			_logo = _popUp.FindById<ContainerNode>("logo");
			_character = _popUp.FindById<ContainerNode>("character");
			_btnLetsGo = _popUp.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("btnLetsGo");
			_closeBtn = _popUp.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("closeBtn");

			base.InitializeComponents();
		}
	}
}
