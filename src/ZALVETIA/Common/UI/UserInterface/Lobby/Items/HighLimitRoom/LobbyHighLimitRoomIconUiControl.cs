/*
 * Room icon control that drives three state machines in its scene by sending them named events.
 * One machine sets the button's enabled look, one the icon's status art and one a tooltip. Each
 * high-level setter pairs an enabled or disabled event with a status event: loading and
 * maintenance disable the button, while locked and ready enable it. DisplayLockedTooltip fills the
 * tooltip texts and then shows it. All node fields are null until InitializeComponents runs, so
 * every setter depends on it having run first.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.HighLimitRoom
{
	using Monosyne.Ext;
	using Monosyne.Fsm;
	using Monosyne.Scene.V3;
	using Monosyne.Scene.V3.Widgets;

	using System.Globalization;

	using Slots.Common.Scene.Resources;
	using Slots.Common.Screen;

	[SceneResource("FeaturesIcons/HighRollersLoungeIcon/icon.object", SceneAspect.Canvas)]
	public class LobbyHighLimitRoomIconUiControl : UiControl
    {
        #region Nodes

        protected ControlNode _btn_enable_states;
        protected ControlNode _iconStates;
        protected ControlNode _tooltipHRL;

        protected ButtonNode _btn;
        protected BitmapTextNode _openLevel;
        protected BitmapTextNode _coinsNeded;
		#endregion

		/// <summary>
		/// The event methods below send string literals equal to these constants rather than the
		/// constants themselves, so renaming an event means changing both places.
		/// </summary>
		public static class States
        {
            public const string Enabled = "enabled";
            public const string Disabled = "disabled";
            public const string Empty = "empty";

            public const string NoSoundHover = "noSoundHover";
            public const string YesSoundHover = "yesSoundHover";
            public const string Up = "up";

            public const string Default = "default";
            public const string Maintenance = "maintenance";
            public const string Locked = "locked";
            public const string Loading = "loading";

            public const string Show = "show";
            public const string Hide = "hide";
		}

		public ButtonNode Button => _btn;

		public LobbyHighLimitRoomIconUiControl(ContainerNode root) : base(root)
        { }

        public void SetCompleteState()
        {
        }

        public void SetLoadingState()
        {
			// The button goes to its disabled look while loading, and the icon then shows its
			// loading art.
			BtnEnableStates_Disabled();
			IconStates_Loading();
		}

        public void SetLockedState()
        {
			// Locked keeps the button in its enabled state, unlike loading and maintenance; only
			// the status art differs from ready.
			BtnEnableStates_Enabled();
			IconStates_Locked();
		}

        public void SetMaintenanceState()
        {
			// Maintenance matches loading on the button side and differs only in the status event.
			BtnEnableStates_Disabled();
			IconStates_Maintenance();
		}

        public void SetReadyState()
        {
			// Ready sends the default status event, not a dedicated ready event.
			BtnEnableStates_Enabled();
			IconStates_Default();
		}

		public void DisplayLockedTooltip(long requiredBalance, int requiredLevel)
		{
			// Both texts are written before the show event, so the tooltip never appears with the
			// previous values.
			_coinsNeded.TextLineRenderer.Text = requiredBalance.ToCommaSeparatedString();
			// Invariant culture keeps the level free of locale formatting, e.g. 25 is always
			// rendered as "25".
			_openLevel.TextLineRenderer.Text = requiredLevel.ToString(CultureInfo.InvariantCulture);
			
			TooltipHRL_Show();
        }

        #region States

        public void BtnEnableStates_Enabled()
        {
            // Each of these methods sends one fixed event name to one node's state machine; the
            // scene must define a matching transition for the event to have an effect.
            _btn_enable_states.StateMachine.SendEvent("enabled");
        }

        public void BtnEnableStates_Disabled()
        {
            _btn_enable_states.StateMachine.SendEvent("disabled");
        }

        public void BtnEnableStates_Empty()
        {
            _btn_enable_states.StateMachine.SendEvent("empty");
        }

        public void Btn_NoSoundHover()
        {
            _btn.StateMachine.SendEvent("noSoundHover");
        }

        public void Btn_YesSoundHover()
        {
            _btn.StateMachine.SendEvent("yesSoundHover");
        }

        public void Btn_Up()
        {
            _btn.StateMachine.SendEvent("up");
        }

        public void IconStates_Default()
        {
            _iconStates.StateMachine.SendEvent("default");
        }

        public void IconStates_Maintenance()
        {
            _iconStates.StateMachine.SendEvent("maintenance");
        }

        public void IconStates_Locked()
        {
            _iconStates.StateMachine.SendEvent("locked");
        }

        public void IconStates_Loading()
        {
            _iconStates.StateMachine.SendEvent("loading");
        }

        public void TooltipHRL_Empty()
        {
            _tooltipHRL.StateMachine.SendEvent("empty");
        }

        public void TooltipHRL_Show()
        {
            _tooltipHRL.StateMachine.SendEvent("show");
        }

        public void TooltipHRL_Hide()
        {
            _tooltipHRL.StateMachine.SendEvent("hide");
        }

        #endregion

        protected override void InitializeComponents()
        {
            // The three state-machine nodes are looked up directly on the scene object.
            _btn_enable_states = _sceneObject.FindById<ControlNode>("btn_enable_states");
            _iconStates = _sceneObject.FindById<ControlNode>("iconStates");
            _tooltipHRL = _sceneObject.FindById<ControlNode>("tooltipHRL");

            // The button is found under btn_enable_states and both texts under tooltipHRL, so
            // those parents must resolve before these lookups.
            _btn = _btn_enable_states.FindById<ButtonNode>("btn");
            _openLevel = _tooltipHRL.FindById<BitmapTextNode>("OpenLevel");
            _coinsNeded = _tooltipHRL.FindById<BitmapTextNode>("CoinsNeded");

			base.InitializeComponents();
		}
	}
}
