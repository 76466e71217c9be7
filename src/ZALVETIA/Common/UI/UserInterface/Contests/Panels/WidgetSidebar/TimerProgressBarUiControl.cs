/*
 * Shows a contest countdown as digits and as a bar that drains in proportion to the remaining
 * time. It turns red once the remaining time drops to a threshold. PostInitialize must be called
 * first: it stores the total duration used as the divisor, may replace the red threshold, and
 * starts in the blue color. Each UpdateTimer call then rewrites the digits, may switch the bar to
 * red once, and starts an unawaited animation toward the new percentage. InitializeComponents
 * resolves a nested node chain that the rest of the class depends on.
 */
using System;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar
{
    [SceneResource("WidgetSidebar/ProgressBars/contestPb.object", SceneAspect.Independent)]
    public class TimerProgressBarUiControl : UiControl
    {
        /// <summary>
        /// Animation duration for each bar update, half the value used by the board-game progress
        /// bar.
        /// </summary>
        private readonly int _progressUpdateAnimationDuration = 500;

        #region States
        public static class States
        {
            public const string Hide = "hide";
            public const string Show = "show";
            public const string HideText = "hideText";
            public const string TimerText = "timerText";
            public const string Blue = "blue";
            public const string Red = "red";
        }
        #endregion

        #region Private variables
        protected ControlNode _contestPbStates;
        protected ControlNode _textStates;
        protected ProgressBarNode _progressBar;
        protected ContainerNode _progressBarprogressBar;
        protected ControlNode _colorState;
        protected BitmapTextNode _dqTimerSpecialSec;
        protected BitmapTextNode _dqTimerSpecialMin;
        protected BitmapTextNode _dqTimerSpecialHour;
        #endregion

        /// <summary>
        /// Remaining-seconds threshold at or below which the bar turns red. It defaults to 300 and
        /// is replaced only by a nonzero argument to PostInitialize.
        /// </summary>
        private int _redProgressStandardTime = 300;
        /// <summary>
        /// Divisor for the progress percentage. It stays 0 until PostInitialize sets it, so
        /// PostInitialize has to run before UpdateTimer.
        /// </summary>
        private int _totalSeconds;
        /// <summary>
        /// Set to true when the red event is sent and never reset in this class, so the red event
        /// goes out at most once per instance.
        /// </summary>
        private bool _isRed = false;

        public TimerProgressBarUiControl(AbstractNode rootNode) : base(rootNode)
        { }

        #region Public methods

        /// <summary>
        /// Passing 0 for redProgressSeconds keeps the current threshold, so this method cannot set
        /// the threshold to zero. For example, PostInitialize(3600) stores 3600, keeps 300 and
        /// sends blue.
        /// </summary>
        public void PostInitialize(int seconds, int redProgressSeconds = 0)
        {
            _totalSeconds = seconds;
            if (redProgressSeconds != 0)
            {
                _redProgressStandardTime = redProgressSeconds;
            }
            ColorState_Blue();
        }

        public void UpdateTimer(TimeSpan endTime)
        {
            // "D2" pads to at least two digits, and the int cast drops fractional hours. For
            // example, 1 day 2 h 5 min 9 s shows as "26", "05", "09".
            _dqTimerSpecialHour.TextRenderer.Text = ((int)endTime.TotalHours).ToString("D2");
            _dqTimerSpecialMin.TextRenderer.Text = endTime.Minutes.ToString("D2");
            _dqTimerSpecialSec.TextRenderer.Text = endTime.Seconds.ToString("D2");

            // With the default threshold, 4 min 59 s left gives 299 <= 300, which sends red once.
            // Later calls skip this branch because of _isRed.
            if (endTime.TotalSeconds <= _redProgressStandardTime && !_isRed)
            {
                ColorState_Red();
                _isRed = true;
            }

            // Progress is the ratio of remaining seconds to _totalSeconds, scaled by 100. The
            // result is not clamped to a range, and the returned task is not awaited.
            SetProgressAnimated((float)(endTime.TotalSeconds / _totalSeconds) * 100.0F);
        }
        /// <summary>
        /// Animates from the bar's current value to the given one. For example, with a total of
        /// 3600 and 900 seconds left, UpdateTimer passes 25. No cancellation token is involved.
        /// </summary>
        public Task SetProgressAnimated(float value)
        {
            var animateProgressBarAction = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, value, _progressUpdateAnimationDuration);
            return _progressBar.StartActionAsync(animateProgressBarAction);
        }

        public void ShowTimer()
        {
            ContestPbStates_Show();
        }

        public void HideTimer()
        {
            ContestPbStates_Hide();
        }

        //ContestTimerProgressBar/contestPbStates/hide
        public void ContestPbStates_Hide()
        {
            _contestPbStates.StateMachine.SendEvent("hide");
        }
        //ContestTimerProgressBar/contestPbStates/show
        public void ContestPbStates_Show()
        {
            _contestPbStates.StateMachine.SendEvent("show");
        }
        //ContestTimerProgressBar/contestPbStates/contentEnable/progressBar/textStates/hideText
        public void TextStates_HideText()
        {
            _textStates.StateMachine.SendEvent("hideText");
        }
        //ContestTimerProgressBar/contestPbStates/textStates/timerText
        public void TextStates_TimerText()
        {
            _textStates.StateMachine.SendEvent("timerText");
        }
        //ContestTimerProgressBar/contestPbStates/contentEnable/progressBar/colorState/blue
        public void ColorState_Blue()
        {
            _colorState.StateMachine.SendEvent("blue");
        }
        //ContestTimerProgressBar/contestPbStates/contentEnable/progressBar/colorState/red
        public void ColorState_Red()
        {
            _colorState.StateMachine.SendEvent("red");
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// A container named progressBar is looked up inside the progress-bar node of the same id.
        /// The color state and the timer digits are then found under that container, so the lookup
        /// order must stay as it is.
        /// </summary>
        protected override void InitializeComponents()
        {
            // ControlNode
            _contestPbStates = _sceneObject.FindById<ControlNode>("contestPbStates");
            // ControlNode
            _textStates = _contestPbStates.FindById<ControlNode>("textStates");
            // ProgressBarNode
            _progressBar = _textStates.FindById<ProgressBarNode>("progressBar");
            // ContainerNode
            _progressBarprogressBar = _progressBar.FindById<ContainerNode>("progressBar");
            // ControlNode
            _colorState = _progressBarprogressBar.FindById<ControlNode>("colorState");
            // BitmapTextNode
            _dqTimerSpecialSec = _progressBarprogressBar.FindById<BitmapTextNode>("dqTimerSpecialSec");
            // BitmapTextNode
            _dqTimerSpecialMin = _progressBarprogressBar.FindById<BitmapTextNode>("dqTimerSpecialMin");
            // BitmapTextNode
            _dqTimerSpecialHour = _progressBarprogressBar.FindById<BitmapTextNode>("dqTimerSpecialHour");

            base.InitializeComponents();
        }
        #endregion
    }
}
