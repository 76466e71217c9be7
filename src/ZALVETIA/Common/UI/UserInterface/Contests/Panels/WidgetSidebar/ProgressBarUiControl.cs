/*
 * Drives a board-game progress bar. It has a show/hide content state, a text mode (hidden, timer
 * or counter) and a blue or red color state. InitializeComponents resolves the nodes, and the
 * remaining methods either send events to their state machines or write to them directly. The
 * bar's numeric value can be set at once through SetProgress, or animated from its current value
 * through SetProgressAnimated. The timer digits are three separate text nodes, filled either from
 * a TimeSpan or with zeros.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.BoardGameTrigger;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar
{
    [SceneResource("WidgetSidebar/ProgressBars/gamesPb.object", SceneAspect.Independent)]
    public class ProgressBarUiControl : UiControl
    {
        /// <summary>
        /// Duration handed to the progress-bar animation action on every SetProgressAnimated call.
        /// </summary>
        private readonly int _progressUpdateAnimationDuration = 1000;

        #region States
        public static class States
        {
            public const string HideContent = "hideContent";
            public const string ShowContent = "showContent";
            public const string Blue = "blue";
            public const string Red = "red";
            public const string HideText = "hideText";
            public const string TimerText = "timerText";
            public const string CounterText = "counterText";
        }
        #endregion

        #region Private variables
        protected ControlNode _gamesPbStates;
        protected ProgressBarNode _progressbar;
        protected ControlNode _textStates;
        protected ControlNode _colorState;
        protected BitmapTextNode _dqTimerSpecialSec;
        protected BitmapTextNode _dqTimerSpecialMin;
        protected BitmapTextNode _dqTimerSpecialHour;
        protected MultilineBitmapTextNode _pBamount;
        #endregion

        #region Properties
        /// <summary>
        /// Read from the bar node on every access. SetProgress uses it to fill the bar when a game
        /// is completed.
        /// </summary>
        public float ProgressBarMaxValue => _progressbar.Numeric.Max;
        #endregion

        public ProgressBarUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        #region Public methods
        public void ShowProgressBar()
        {
            GamesPbStates_ShowContent();
        }

        /// <summary>
        /// Only hides the text. The bar's numeric value is left unchanged.
        /// </summary>
        public void EmptyProgressBar()
        {
            TextStates_HideText();
        }

        public void TimerProgressBar()
        {
            TextStates_TimerText();
        }

        public void CountProgressBar()
        {
            TextStates_CounterText();
        }

        /// <summary>
        /// With this custom format, 7 becomes "07" and 12 stays "12". Larger values keep all their
        /// digits.
        /// </summary>
        private static string TIME_UNIT_FORMAT = "0#";
        public void UpdateTimer(TimeSpan timeLeft)
        {
            // Hours come from TotalHours, so whole days are folded in. For example, 1 day 2 h 3
            // min 4 s shows as "26", "03", "04", and 125 hours shows as "125".
            _dqTimerSpecialHour.TextLineRenderer.Text = Math.Floor(timeLeft.TotalHours).ToString(TIME_UNIT_FORMAT);
            _dqTimerSpecialMin.TextLineRenderer.Text = timeLeft.Minutes.ToString(TIME_UNIT_FORMAT);
            _dqTimerSpecialSec.TextLineRenderer.Text = timeLeft.Seconds.ToString(TIME_UNIT_FORMAT);
        }

        /// <summary>
        /// Writes fixed zeros instead of formatting a TimeSpan.
        /// </summary>
        public void UpdateonEndedTimer()
        {
            _dqTimerSpecialHour.TextLineRenderer.Text = "00";
            _dqTimerSpecialMin.TextLineRenderer.Text = "00";
            _dqTimerSpecialSec.TextLineRenderer.Text = "00";
        }

        /// <summary>
        /// A Completed status forces the bar to its maximum whatever currentProgress says. Any
        /// other status writes currentProgress, cast to float, directly with no animation.
        /// </summary>
        public void SetProgress(double currentProgress, BoardGameProgressStatus status)
        {
            if (status == BoardGameProgressStatus.Completed)
            {
                _progressbar.Numeric.Value = ProgressBarMaxValue;
            }
            else
            {
                _progressbar.Numeric.Value = (float)(currentProgress);
            }
        }

        public Task SetProgressAnimated(double currentProgress, CancellationToken token)
        {
            // The animation starts from the bar's current numeric value, so a value set earlier by
            // SetProgress becomes the starting point.
            AbstractAction animateProgressBarAction = _progressbar.GetAnimateProgressBarValueAction(_progressbar.Numeric.Value, (float)currentProgress, _progressUpdateAnimationDuration);

            // The same token is passed both to the action start and to WithCancellation.
            return _progressbar.StartActionAsync(animateProgressBarAction, token).WithCancellation(token);
        }

        //ProgressBar/gamesPbStates/hideContent
        public void GamesPbStates_HideContent()
        {
            _gamesPbStates.StateMachine.SendEvent("hideContent");
        }
        //ProgressBar/gamesPbStates/showContent
        public void GamesPbStates_ShowContent()
        {
            _gamesPbStates.StateMachine.SendEvent("showContent");
        }

        //ProgressBar/gamesPbStates/contentEnable/progressbar/colorState/blue
        public void ColorState_Blue()
        {
            _colorState.StateMachine.SendEvent("blue");
        }

        //ProgressBar/gamesPbStates/contentEnable/progressbar/colorState/red
        public void ColorState_Red()
        {
            _colorState.StateMachine.SendEvent("red");
        }
        //ProgressBar/gamesPbStates/contentEnable/textStates/hideText
        public void TextStates_HideText()
        {
            _textStates.StateMachine.SendEvent("hideText");
        }
        //ProgressBar/gamesPbStates/textStates/timerText
        public void TextStates_TimerText()
        {
            _textStates.StateMachine.SendEvent("timerText");
        }
        //ProgressBar/gamesPbStates/textStates/counterText
        public void TextStates_CounterText()
        {
            _textStates.StateMachine.SendEvent("counterText");
        }

        #endregion

        #region Protected methods
        /// <summary>
        /// The color state is found under the bar node, while the three timer digits and the amount
        /// text are found under the text-state node. Each parent must be assigned before its
        /// children are looked up, and base.InitializeComponents runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            // ControlNode
            _gamesPbStates = _sceneObject.FindById<ControlNode>("gamesPbStates");
            // ProgressBarNode
            _progressbar = _gamesPbStates.FindById<ProgressBarNode>("progressbar");
            // ControlNode
            _textStates = _gamesPbStates.FindById<ControlNode>("textStates");
            // ControlNode
            _colorState = _progressbar.FindById<ControlNode>("colorState");
            // BitmapTextNode
            _dqTimerSpecialSec = _textStates.FindById<BitmapTextNode>("dqTimerSpecialSec");
            // BitmapTextNode
            _dqTimerSpecialMin = _textStates.FindById<BitmapTextNode>("dqTimerSpecialMin");
            // BitmapTextNode
            _dqTimerSpecialHour = _textStates.FindById<BitmapTextNode>("dqTimerSpecialHour");
            // MultilineBitmapTextNode
            _pBamount = _textStates.FindById<MultilineBitmapTextNode>("pBamount");
            
            base.InitializeComponents();
        }
        #endregion
    }
}
