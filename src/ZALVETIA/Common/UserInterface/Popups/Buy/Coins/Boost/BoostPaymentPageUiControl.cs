/*
 * Drives the boost-mode panel on the payment page. It finds its scene nodes and turns the on and
 * off button clicks into a BoostModeSwitch event. It writes a multiplier label into eight text
 * nodes and shows a countdown. Update formats the remaining time either as hours, minutes and
 * seconds or as days and hours, and picks a colour style that it sends to the timer state machine
 * only when it differs from the last one sent. OnInitialize uses the nodes found by
 * InitializeComponents, and SetBoostMultiplier uses the list built in OnInitialize.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UserInterface.BenefitIcons;
using Monosyne.Fsm;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins.Boost
{
    [SceneResource("BoostMode/BoostPaymentPageSwitch/boostMode.object", SceneAspect.Local)]
    public class BoostPaymentPageUiControl : UiControl
    {
        #region Properties and variables

        /// <summary>
        /// Prefix for multiplier labels, so a multiplier of 3 is shown as "x3".
        /// </summary>
        public static readonly string MultiplierSymbol = "x";

        /// <summary>
        /// With fewer remaining hours than this, the short countdown uses the red style instead of
        /// the yellow one.
        /// </summary>
        protected const int ChangeHourStyleHoursCount = 4;
        /// <summary>
        /// Below this many remaining hours the timer shows hours, minutes and seconds; at or above
        /// it, it shows days and hours. Update also uses it as the window before DurationCap in
        /// which the day view turns green.
        /// </summary>
        protected const int ChangeTimeStyleHoursCount = 48;

        /// <summary>
        /// The last timer style sent by Update; delegate equality compares target and method, so a
        /// repeated style is not sent again.
        /// </summary>
        private Action _lastTimeState;
        /// <summary>
        /// Every text node that shows the multiplier, built in OnInitialize so one call updates
        /// them all.
        /// </summary>
        private IList<BitmapTextNode> _listMultipliers;
        /// <summary>
        /// Length used to pick the green day style and written to the days label; a zero or
        /// negative value leaves that label unchanged.
        /// </summary>
        public TimeSpan DurationCap { get; set; }

        /// <summary>
        /// Event names for the scene state machines; the state methods below send the same strings
        /// as literals, so a rename must change both.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string TurnOff = "turnOff";
            public const string BMOn = "BMOn";
            public const string TurnOn = "turnOn";
            public const string BMOff = "BMOff";
            public const string BoostModeTimer = "boostModeTimer";
            public const string UltraBoostModeTimer = "ultraBoostModeTimer";
            public const string Up = "up";
            public const string DayGreen = "DayGreen";
            public const string DayYellow = "DayYellow";
            public const string HourYellow = "HourYellow";
            public const string HourRed = "HourRed";
        }

        #endregion

        #region Components

        protected ControlNode _boostMode;
        protected ButtonNode _boostModeBtnOff;
        protected ColorCorrectionNode _ribbonMltIndicator;
        protected ButtonNode _infoBtn;
        protected ButtonNode _boostModeBtnOn;
        protected RenderStatesNode _iconMltIndicator;
        protected ControlNode _timerStates;
        protected BitmapTextNode _multiplierText;
        protected BitmapTextNode _multiplierIndicatorText;
        protected BitmapTextNode _multiplierIcon0;
        protected BitmapTextNode _multiplierIcon1;
        protected BitmapTextNode _multiplierIcon2;
        protected BitmapTextNode _multiplierIcon3;
        protected BitmapTextNode _multiplierIcon4;
        protected BitmapTextNode _multiplierIcon5;
        protected BitmapTextNode _hoursTxt;
        protected BitmapTextNode _daysTxt;
        protected MultilineBitmapTextNode _days30Txt;
        protected BitmapTextNode _minutesTxt;
        protected BitmapTextNode _secondsTxt;

        #endregion

        #region Lifecycle

        public BoostPaymentPageUiControl(AbstractNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The on button raises BoostModeSwitch with false and the off button raises it with
            // true.
            _boostModeBtnOn.Clicked += () => BoostModeSwitch?.Invoke(false);
            _boostModeBtnOff.Clicked += () => BoostModeSwitch?.Invoke(true);
            _infoBtn.Clicked += () => TooltipButtonClicked?.Invoke();
            _listMultipliers = new List<BitmapTextNode>
            {
                _multiplierIcon0,
                _multiplierIcon1,
                _multiplierIcon2,
                _multiplierIcon3,
                _multiplierIcon4,
                _multiplierIcon5,
                _multiplierIndicatorText,
                _multiplierText
            };
        }

        #endregion

        #region Events

        public event Action<bool> BoostModeSwitch;
        public event Action TooltipButtonClicked;

        #endregion

        /// <summary>
        /// Builds the label once, e.g. 5 gives "x5", and writes it to every node in the list; the
        /// list only exists after OnInitialize has run.
        /// </summary>
        public void SetBoostMultiplier(long multiplier)
        {
            string textMultiplier = MultiplierSymbol + multiplier;
            _listMultipliers.ForEach(x => x.TextRenderer.Text = textMultiplier);
        }

        public void SetBoostType(BoostType boostType)
        {
            // BoostType values without a case here send no event and keep the current boost state.
            switch (boostType)
            {
                case BoostType.None:
                    BoostMode_Default();
                    break;
                case BoostType.Boost:
                    BoostMode_BoostModeTimer();
                    break;
                case BoostType.UltraBoost:
                    BoostMode_UltraBoostModeTimer();
                    break;
            }
        }

        /// <summary>
        /// Two-digit zero padding for the day view, e.g. 7 becomes "07" while 123 stays "123".
        /// </summary>
        protected string DayStateFormat => "00";

        protected void UpdateHourValue(string value)
        {
            _hoursTxt.TextRenderer.Text = value;
        }

        protected void UpdateDayValue(string value)
        {
            _daysTxt.TextRenderer.Text = value;
        }

        protected void UpdateMinuteValue(string value)
        {
            _minutesTxt.TextRenderer.Text = value;
        }

        protected void UpdateSecondValue(string value)
        {
            _secondsTxt.TextRenderer.Text = value;
        }

        /// <summary>
        /// Example with 3 h 5 m 7 s left: TotalHours 3.08 is under 48, so the labels read "03",
        /// "05" and "07". Because 3.08 is also under 4, HourRed is selected. The days label is not
        /// written in this branch.
        /// </summary>
        public void Update(TimeSpan time)
        {
            Action timeState;

            if (time.TotalHours < ChangeTimeStyleHoursCount)
            {
                // TotalHours is truncated, so 47.9 hours shows as "47" rather than rolling over
                // into days.
                UpdateHourValue($"{(int) time.TotalHours:00}");
                UpdateMinuteValue($"{time:mm}");
                UpdateSecondValue($"{time:ss}");

                timeState = time.TotalHours < ChangeHourStyleHoursCount
                    ? (Action) TimerStates_HourRed
                    : TimerStates_HourYellow;
            }
            else
            {
                // Example with 50 hours left: 50 % 24 gives "02" hours and TotalDays 2.08
                // truncates to "02" days; minutes and seconds keep their last values.
                UpdateHourValue(((int) time.TotalHours % 24).ToString(DayStateFormat));
                UpdateDayValue(((int) time.TotalDays).ToString(DayStateFormat));

                // The day view is green only when time is below DurationCap and within 48 hours of
                // it. With a cap of 720 h and 700 h left (a gap of 20), DayGreen is chosen; with
                // 50 h left (a gap of 670), DayYellow is chosen.
                timeState = DurationCap > time && (DurationCap - time).TotalHours < ChangeTimeStyleHoursCount
                    ? TimerStates_DayGreen
                    : (Action) TimerStates_DayYellow;
            }

            // The digits above are written on every call, but the style and the cap label are only
            // touched when the style changes.
            if (_lastTimeState == timeState) return;

            // DurationCap.TotalDays is written as is, so 30 days shows "30" and a fractional cap
            // shows its decimals.
            if (DurationCap.Ticks > 0) _days30Txt.TextRenderer.Text = DurationCap.TotalDays.ToString();

            timeState();
            _lastTimeState = timeState;
        }
        
        #region states
        public void BoostMode_Default()
        {
            _boostMode.StateMachine.SendEvent("default");
        }

        public void BoostMode_TurnOff()
        {
            _boostMode.StateMachine.SendEvent("turnOff");
        }

        public void BoostMode_BMOn()
        {
            _boostMode.StateMachine.SendEvent("BMOn");
        }

        public void BoostMode_TurnOn()
        {
            _boostMode.StateMachine.SendEvent("turnOn");
        }

        public void BoostMode_BMOff()
        {
            _boostMode.StateMachine.SendEvent("BMOff");
        }

        public void BoostMode_BoostModeTimer()
        {
            _boostMode.StateMachine.SendEvent("boostModeTimer");
        }

        public void BoostMode_UltraBoostModeTimer()
        {
            _boostMode.StateMachine.SendEvent("ultraBoostModeTimer");
        }

        public void BoostModeBtnOff_Up()
        {
            _boostModeBtnOff.StateMachine.SendEvent("up");
        }

        public void InfoBtn_Up()
        {
            _infoBtn.StateMachine.SendEvent("up");
        }

        public void BoostModeBtnOn_Up()
        {
            _boostModeBtnOn.StateMachine.SendEvent("up");
        }

        public void TimerStates_Default()
        {
            _timerStates.StateMachine.SendEvent("default");
        }

        public void TimerStates_DayGreen()
        {
            _timerStates.StateMachine.SendEvent("DayGreen");
        }

        public void TimerStates_DayYellow()
        {
            _timerStates.StateMachine.SendEvent("DayYellow");
        }

        public void TimerStates_HourYellow()
        {
            _timerStates.StateMachine.SendEvent("HourYellow");
        }

        public void TimerStates_HourRed()
        {
            _timerStates.StateMachine.SendEvent("HourRed");
        }
        #endregion

        #region methods

        /// <summary>
        /// Each lookup searches under the node found before it: the multiplier texts sit under the
        /// ribbon and icon nodes, and the timer texts under timerStates, all inside boostMode. The
        /// scene must keep this nesting.
        /// </summary>
        protected override void InitializeComponents()
        {
            _boostMode = _sceneObject.FindById<ControlNode>("boostMode");

            _boostModeBtnOff = _boostMode.FindById<ButtonNode>("boostModeBtnOff");
            _ribbonMltIndicator = _boostMode.FindById<ColorCorrectionNode>("ribbonMltIndicator");
            _infoBtn = _boostMode.FindById<ButtonNode>("infoBtn");
            _boostModeBtnOn = _boostMode.FindById<ButtonNode>("boostModeBtnOn");
            _iconMltIndicator = _boostMode.FindById<RenderStatesNode>("iconMltIndicator");
            _timerStates = _boostMode.FindById<ControlNode>("timerStates");
            _multiplierText = _ribbonMltIndicator.FindById<BitmapTextNode>("MultiplierText");
            _multiplierIndicatorText = _ribbonMltIndicator.FindById<BitmapTextNode>("MultiplierIndicatorText");
            _multiplierIcon0 = _iconMltIndicator.FindById<BitmapTextNode>("multiplierIcon0");
            _multiplierIcon1 = _iconMltIndicator.FindById<BitmapTextNode>("multiplierIcon1");
            _multiplierIcon2 = _iconMltIndicator.FindById<BitmapTextNode>("multiplierIcon2");
            _multiplierIcon3 = _iconMltIndicator.FindById<BitmapTextNode>("multiplierIcon3");
            _multiplierIcon4 = _iconMltIndicator.FindById<BitmapTextNode>("multiplierIcon4");
            _multiplierIcon5 = _iconMltIndicator.FindById<BitmapTextNode>("multiplierIcon5");
            _hoursTxt = _timerStates.FindById<BitmapTextNode>("hoursTxt");
            _daysTxt = _timerStates.FindById<BitmapTextNode>("daysTxt");
            _days30Txt = _timerStates.FindById<MultilineBitmapTextNode>("days30Txt");
            _minutesTxt = _timerStates.FindById<BitmapTextNode>("minutesTxt");
            _secondsTxt = _timerStates.FindById<BitmapTextNode>("secondsTxt");

            base.InitializeComponents();
        }

        #endregion
    }
}
