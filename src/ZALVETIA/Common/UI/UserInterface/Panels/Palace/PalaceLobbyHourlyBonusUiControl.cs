/*
 * Drives the palace hourly bonus widget: a timer with separate hours, minutes and seconds texts, a
 * bonus type label and a collect state, each switched by sending events to its own state machine.
 * As an IHoursMinutesSecondsTimer it lets outside timer code write each text part and switch to
 * counting through SetTimerState. SetTimerState and SetCollectState both put back and coin into
 * their static state and differ only in the timer event: on versus ready.
 */
using ZALVETIA.Common.UI.UserInterface.Lobby;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Panels.Palace
{
	[SceneResource("Panels/Palace/bonuses.object")]
	public class PalaceLobbyHourlyBonusUiControl : UiControl, IHoursMinutesSecondsTimer, IFormatTimer
	{
		/// <summary>
		/// Event names for the five state machines. The trigger methods below send the same strings
		/// as literals.
		/// </summary>
		public static class States
		{
			public const string Visible = "visible";
			public const string NoVisible = "noVisible";

			public const string Default = "default";
			public const string Static = "static";
			public const string CollectAppearing = "collectAppearing";

			public const string Rapid = "rapid";
			public const string Duplex = "duplex";
			public const string RapidDuplex = "rapidDuplex";

			public const string CoinAppear = "coinAppear";

			public const string On = "on";
			public const string Ready = "ready";
		}

		protected ControlNode _bonuses;
		protected ControlNode _back;
		protected ControlNode _bonusesType;
		protected ControlNode _coin;
		protected ControlNode _timer;
		protected BitmapTextNode _timerValueSeconds;
		protected BitmapTextNode _timerValueMinutes;
		protected BitmapTextNode _timerValueHours;

		public PalaceLobbyHourlyBonusUiControl(AbstractNode node) : base(node)
		{
		}

		public void SetCollectState()
		{
			Back_Static();
			Coin_Static();

			Timer_Ready();
		}

		public void SetTimerState()
		{
			Back_Static();
			Coin_Static();

			Timer_On();
		}

		/// <summary>
		/// Having both flags uses the single rapidDuplex state rather than two events. HideLabels
		/// clears the label by going back to default.
		/// </summary>
		public void SetRapidAndDuplexState()
		{
			BonusesType_RapidDuplex();
		}

		public void SetRapidState()
		{
			BonusesType_Rapid();
		}

		public void SetDuplexState()
		{
			BonusesType_Duplex();
		}

		public void HideLabels()
		{
			BonusesType_Default();
		}

		#region IHoursMinutesSecondsTimer implementation

		/// <summary>
		/// The timer texts are write-only and stored exactly as given, with no formatting and no
		/// state change. The caller formats each part and switches state through
		/// SwitchToHoursMinutesSecondsState.
		/// </summary>
		public string SecondsText 
		{
			set => _timerValueSeconds.TextRenderer.Text = value;
		}

		public string MinutesText 
		{ 
			set => _timerValueMinutes.TextRenderer.Text = value;
		}

		public string HoursText 
		{ 
			set => _timerValueHours.TextRenderer.Text = value;
		}

		public void SwitchToHoursMinutesSecondsState()
		{
			SetTimerState();
		}

		#endregion


		#region Bonuses

		/// <summary>
		/// Shows or hides the whole bonuses node, apart from the states of its parts.
		/// </summary>
		public void Bonuses_Visible()
		{
			_bonuses.StateMachine.SendEvent("visible");
		}

		public void Bonuses_NoVisible()
		{
			_bonuses.StateMachine.SendEvent("noVisible");
		}

		#endregion

		#region Back

		public void Back_Default()
		{
			_back.StateMachine.SendEvent("default");
		}

		public void Back_Static()
		{
			_back.StateMachine.SendEvent("static");
		}

		public void Back_CollectAppearing()
		{
			_back.StateMachine.SendEvent("collectAppearing");
		}

		#endregion

		#region BonusesType

		public void BonusesType_Default()
		{
			_bonusesType.StateMachine.SendEvent("default");
		}

		public void BonusesType_Rapid()
		{
			_bonusesType.StateMachine.SendEvent("rapid");
		}

		public void BonusesType_Duplex()
		{
			_bonusesType.StateMachine.SendEvent("duplex");
		}

		public void BonusesType_RapidDuplex()
		{
			_bonusesType.StateMachine.SendEvent("rapidDuplex");
		}

		#endregion

		#region Coin

		public void Coin_Default()
		{
			_coin.StateMachine.SendEvent("default");
		}

		public void Coin_Static()
		{
			_coin.StateMachine.SendEvent("static");
		}

		public void Coin_CoinAppear()
		{
			_coin.StateMachine.SendEvent("coinAppear");
		}

		#endregion

		#region Timer

		public void Timer_Default()
		{
			_timer.StateMachine.SendEvent("default");
		}

		public void Timer_On()
		{
			_timer.StateMachine.SendEvent("on");
		}

		public void Timer_Ready()
		{
			_timer.StateMachine.SendEvent("ready");
		}

		#endregion

		/// <summary>
		/// Back, type, coin and timer are searched under bonuses, and the three timer texts under
		/// timer, so each parent is found first. The base call runs after all fields are set.
		/// </summary>
		protected override void InitializeComponents()
		{
			_bonuses = _sceneObject.FindById<ControlNode>("bonuses");
			_back = _bonuses.FindById<ControlNode>("back");
			_bonusesType = _bonuses.FindById<ControlNode>("bonusesType");
			_coin = _bonuses.FindById<ControlNode>("coin");
			_timer = _bonuses.FindById<ControlNode>("timer");
			_timerValueSeconds = _timer.FindById<BitmapTextNode>("timerValueSeconds");
			_timerValueMinutes = _timer.FindById<BitmapTextNode>("timerValueMinutes");
			_timerValueHours = _timer.FindById<BitmapTextNode>("timerValueHours");

			base.InitializeComponents();
		}
	}
}
