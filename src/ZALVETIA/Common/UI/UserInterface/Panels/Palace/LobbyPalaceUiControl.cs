/*
 * Drives the palace build button in the lobby: it raises OnClicked on a click and switches the
 * button and its badges through state machine events. The button shows one of three modes: build,
 * view or collect. Each Set…Button method sends up to the button and the same mode to its up, down
 * and hover sub-nodes. A notification badge shows a count of build items, a maintenance overlay
 * can be switched on, and the bonuses holder is exposed so an hourly bonus control can be placed
 * there.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;

namespace ZALVETIA.Common.UI.UserInterface.Panels.Palace
{
	[SceneResource("Panels/Palace/lobbyPalace.object")]
	public class LobbyPalaceUiControl : UiControl
	{
		/// <summary>
		/// Event names for the state machines. The trigger methods send matching string literals,
		/// so both must change together.
		/// </summary>
		public static class States
		{
			public const string Up = "up";
			public const string Disable = "disable";
			public const string View = "view";
			public const string Build = "build";
			public const string Collect = "collect";
			public const string Default = "default";
			public const string On = "on";
		}

		protected ButtonNode _buildBtn;
		protected ControlNode _buildBtnNotification;
		protected ControlNode _buildBtnMaintenance;
		protected ControlNode _bonusesHolder;
		protected ControlNode _btnUp;
		protected ControlNode _btnDown;
		protected ControlNode _btnHover;
		protected SpriteNode _btnDisable;
		protected BitmapTextNode _itemsAmount;

		public ControlNode HourlyBonusHolder => _bonusesHolder;

		public LobbyPalaceUiControl(AbstractNode node) : base(node)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// The button's Clicked is passed on without arguments; nothing happens if OnClicked
			// has no subscribers.
			_buildBtn.Clicked += () =>
			{
				OnClicked?.Invoke();
			};
		}

		public void SetLoadingState()
		{
			BuildBtn_Disable();
		}

		public void SetMaintenanceState()
		{
			BuildBtnMaintenance_On();
		}

		/// <summary>
		/// Writes the count with ToString, so 12 shows as "12", then turns the badge on.
		/// DisplayBuildIndicator turns it on again without changing the text, and
		/// HideBuildIndicator sends it back to default.
		/// </summary>
		public void SetBuildIndicator(int buildItems)
		{
			_itemsAmount.TextRenderer.Text = buildItems.ToString();

			BuildBtnNotification_On();
		}

		public void HideBuildIndicator()
		{
			BuildBtnNotification_Default();
		}

		public void DisplayBuildIndicator()
		{
			BuildBtnNotification_On();
		}

		/// <summary>
		/// All three sub-nodes get the same mode, so the up, down and hover looks of the button
		/// stay in one mode together.
		/// </summary>
		public void SetBuildButton()
		{
			BuildBtn_Up();

			BtnUp_Build();
			BtnDown_Build();
			BtnHover_Build();
		}

		public void SetViewButton()
		{
			BuildBtn_Up();

			BtnUp_View();
			BtnDown_View();
			BtnHover_View();
		}

		public void SetCollectButton()
		{
			BuildBtn_Up();

			BtnUp_Collect();
			BtnDown_Collect();
			BtnHover_Collect();
		}

		public event Action OnClicked;

		public void BuildBtn_Up()
		{
			_buildBtn.StateMachine.SendEvent("up");
		}

		public void BuildBtn_Disable()
		{
			_buildBtn.StateMachine.SendEvent("disable");
		}

		public void BtnUp_View()
		{
			_btnUp.StateMachine.SendEvent("view");
		}

		public void BtnUp_Build()
		{
			_btnUp.StateMachine.SendEvent("build");
		}

		public void BtnUp_Collect()
		{
			_btnUp.StateMachine.SendEvent("collect");
		}

		public void BtnDown_View()
		{
			_btnDown.StateMachine.SendEvent("view");
		}

		public void BtnDown_Build()
		{
			_btnDown.StateMachine.SendEvent("build");
		}

		public void BtnDown_Collect()
		{
			_btnDown.StateMachine.SendEvent("collect");
		}

		public void BtnHover_View()
		{
			_btnHover.StateMachine.SendEvent("view");
		}

		public void BtnHover_Build()
		{
			_btnHover.StateMachine.SendEvent("build");
		}

		public void BtnHover_Collect()
		{
			_btnHover.StateMachine.SendEvent("collect");
		}

		public void BuildBtnNotification_Default()
		{
			_buildBtnNotification.StateMachine.SendEvent("default");
		}

		public void BuildBtnNotification_On()
		{
			_buildBtnNotification.StateMachine.SendEvent("on");
		}

		public void BuildBtnMaintenance_Default()
		{
			_buildBtnMaintenance.StateMachine.SendEvent("default");
		}

		public void BuildBtnMaintenance_On()
		{
			_buildBtnMaintenance.StateMachine.SendEvent("on");
		}

		/// <summary>
		/// The button sub-nodes and the item count text are searched under their parents, so the
		/// button and the badge must be looked up before them.
		/// </summary>
		protected override void InitializeComponents()
		{
			_buildBtn = _sceneObject.FindById<ButtonNode>("buildBtn");
			_buildBtnNotification = _sceneObject.FindById<ControlNode>("buildBtnNotification");
			_buildBtnMaintenance = _sceneObject.FindById<ControlNode>("buildBtnMaintenance");
			_bonusesHolder = _sceneObject.FindById<ControlNode>("bonusesHolder");
			_btnUp = _buildBtn.FindById<ControlNode>("btnUp");
			_btnDown = _buildBtn.FindById<ControlNode>("btnDown");
			_btnHover = _buildBtn.FindById<ControlNode>("btnHover");
			_btnDisable = _buildBtn.FindById<SpriteNode>("btnDisable");
			_itemsAmount = _buildBtnNotification.FindById<BitmapTextNode>("itemsAmount");

			base.InitializeComponents();
		}
	}
}
