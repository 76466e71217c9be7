/*
 * Drives the pet progress bar panel. Callers set and animate the main progress value and the
 * relegation line, show the jackpot count on the ribbon, and show or hide a boost timer with a day
 * or hour layout. Clicks on the relegation info button and the wheel button are passed on as the
 * OnRelegationClicked and OnBarWheelClicked events. The high-level methods (Show, ShowRibbon,
 * ShowBoostTimer and the rest) forward to the Part_Event methods, each of which sends one event
 * string to one node's state machine. Every node field is set in InitializeComponents, so no other
 * member can be used before that has run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using Unit = Monosyne.Unit;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [SceneResource("Pet/ProgressBar/progressBar.object")]
    public class PetProgressPanelUiControl : UiControl, IPetProgressPanelUiControl
    {
        /// <summary>
        /// State names used by the panel's nodes. The methods below send string literals with the
        /// same values, so a renamed state must be changed in both places.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Boost = "boost";
            public const string HideParticles = "hideParticles";
            public const string ShowParticles = "showParticles";
            public const string Up = "up";
            public const string Hide = "hide";
            public const string GoToNextBoard = "goToNextBoard";
            public const string RibbonOff = "ribbonOff";
            public const string RibbonShow = "ribbonShow";
            public const string RibbonLoop = "ribbonLoop";
            public const string RibbonOut = "ribbonOut";
            public const string Jackpots = "jackpots";
            public const string Jackpot = "jackpot";
            public const string ShowBoost = "show_boost";
            public const string HideBoost = "hide_boost";
            public const string Day = "day";
            public const string Hours = "hours";
        }

        /// <summary>
        /// Passed to GetAnimateProgressBarValueAction as the duration for every SetProgressAsync
        /// animation.
        /// </summary>
        private const int AnimationDuration = 1000;
        public UiControl UiControl => this;
        protected ControlNode _panel;
        protected ContainerNode _badges;
        protected ContainerNode _relegationLine;

        protected ControlNode _progressGlow;

        protected ButtonNode _wheelBtn;

        protected ControlNode _ribbon;

        protected ContainerNode _tooltipHolder;

        protected ContainerNode _progressBarHolder;

        protected ControlNode _boost_timer;
        protected ControlNode _indicatorMc;
        protected ControlNode _indicatorRelegation;

        protected ControlNode _ribbon_txt;

        protected ControlNode _timer;
        protected WidgetNode _indicator;
        protected WidgetNode _indicatorRelegationIndicatorRelegation;

        protected ContainerNode _jackpots;

        protected BitmapTextNode _timerTxtHours;
        protected BitmapTextNode _timerTxtMinute;
        protected BitmapTextNode _timerTxtSeconds;

        protected ProgressBarNode _progressBar;
        protected ProgressBarNode _progressBarRelegation;

        protected MultilineBitmapTextNode _txt;

        protected ControlNode _bg_progress;
        protected ControlNode _particles;

        protected ButtonNode _iButton;
        /// <summary>
        /// Both milestone holders return the same progressBarHolder node, so anything added through
        /// either one ends up in a single container.
        /// </summary>
        public ContainerNode DefaultMilestonesHolder => _progressBarHolder;
        public ContainerNode PassMilestonesHolder => _progressBarHolder;
        public ContainerNode TooltipHolder => _tooltipHolder;

        public PetProgressPanelUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        /// <summary>
        /// The lambdas read the event when a click happens, so handlers subscribed after
        /// initialization still fire, and a click with no subscribers does nothing. This method
        /// dereferences _iButton and _wheelBtn, so those fields must already be assigned by
        /// InitializeComponents.
        /// </summary>
        protected override void OnInitialize()
        {
            _iButton.Clicked += () => OnRelegationClicked?.Invoke();
            _wheelBtn.Clicked += () => OnBarWheelClicked?.Invoke();
        }

        public event Action OnRelegationClicked;
        public event Action OnBarWheelClicked;


        public void Show()
        {
            Panel_Show();
        }

        public void ShowGlow()
        {
            ProgressGlow_Show();
        }

        public void ShowRibbon()
        {
            Ribbon_RibbonShow();
        }

        public void HideRibbon()
        {
            Ribbon_RibbonOut();
        }

        public void RibbonOff()
        {
            Ribbon_RibbonOff();
        }

        /// <summary>
        /// true sends "boost" to the progress background and false sends "default". There is no
        /// separate off state.
        /// </summary>
        public void ShowBoosterBackground(bool value)
        {
            if (value)
            {
                BgProgress_Boost();
                return;
            }

            BgProgress_Default();
        }

        /// <summary>
        /// Writes the value straight to the bar with no animation.
        /// </summary>
        public void SetProgress(float value)
        {
            _progressBar.Numeric.Value = value;
        }

        /// <summary>
        /// The animation starts from the value the bar holds when this method is called. If it is
        /// called while another animation is running, it starts from the bar's current value rather
        /// than the earlier target. disposeToken is passed to StartActionAsync to cancel the
        /// animation.
        /// </summary>
        public Task SetProgressAsync(float value, CancellationToken disposeToken)
        {
            return _progressBar
                    .StartActionAsync(_progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, value, AnimationDuration),
                        disposeToken);
        }

        /// <summary>
        /// Count 0 or below sends "default" and returns without touching the number text. A count
        /// of 1 selects the singular "jackpot" state and anything higher selects "jackpots". For
        /// example, 3 sends "jackpots" and then writes 3 into the text renderer.
        /// </summary>
        public void UpdateJackpotsNumber(int jackpotsNumber)
        {
            if (jackpotsNumber <= 0)
            {
                RibbonTxt_Default();
                return;
            }

            if (jackpotsNumber == 1)
            {
                RibbonTxt_Jackpot();
            }
            else
            {
                RibbonTxt_Jackpots();
            }

            _txt.TextRenderer.Number = jackpotsNumber;
        }

        public void ShowBoostTimer()
        {
            BoostTimer_ShowBoost();
        }

        /// <summary>
        /// The "hide_boost" transition is sent only when the timer is currently in the "show"
        /// state. From any other state the timer is put straight back to "default".
        /// </summary>
        public void HideBoostTimer()
        {
            if (_boost_timer.IsInState("show"))
            {
                BoostTimer_HideBoost();
                return;
            }

            BoostTimer_Default();
        }

        /// <summary>
        /// The three text fields are reused for two layouts. For 1 day 5:30:12 the "day" layout
        /// shows "1d", "05" and "30". For 5:30:12 the "hours" layout shows "05", "30" and "12". The
        /// "hh" format prints only the hour component (0–23), so whole days appear only in the
        /// first field.
        /// </summary>
        public void UpdateBoosterTime(TimeSpan time)
        {
            int days = time.Days;
            if (days >= 1)
            {
                Timer_Day();

                _timerTxtHours.TextRenderer.Text = $"{days}d";
                _timerTxtMinute.TextRenderer.Text = $"{time:hh}";
                _timerTxtSeconds.TextRenderer.Text = $"{time:mm}";
                return;
            }

            Timer_Hours();

            _timerTxtHours.TextRenderer.Text = $"{time:hh}";
            _timerTxtMinute.TextRenderer.Text = $"{time:mm}";
            _timerTxtSeconds.TextRenderer.Text = $"{time:ss}";
        }

        /// <summary>
        /// Sets the relegation bar value immediately. There is no animated version of this method.
        /// </summary>
        public void SetRelegationLine(float value)
        {
            _progressBarRelegation.Numeric.Value = value;
        }

        public void HideBoosterIndicator()
        {
        }



        /// <summary>
        /// The Part_Event methods each send a single event to one node. They are public, so callers
        /// can also drive transitions that have no high-level wrapper, such as particles, glow hide
        /// or the wheel's goToNextBoard.
        /// </summary>
        public void Panel_Default()
        {
            _panel.StateMachine.SendEvent("default");
        }

        public void Panel_Show()
        {
            _panel.StateMachine.SendEvent("show");
        }

        public void BgProgress_Default()
        {
            _bg_progress.StateMachine.SendEvent("default");
        }

        public void BgProgress_Boost()
        {
            _bg_progress.StateMachine.SendEvent("boost");
        }

        public void Particles_HideParticles()
        {
            _particles.StateMachine.SendEvent("hideParticles");
        }

        public void Particles_ShowParticles()
        {
            _particles.StateMachine.SendEvent("showParticles");
        }

        public void IButton_Up()
        {
            _iButton.StateMachine.SendEvent("up");
        }

        public void ProgressGlow_Hide()
        {
            _progressGlow.StateMachine.SendEvent("hide");
        }

        public void ProgressGlow_Show()
        {
            _progressGlow.StateMachine.SendEvent("show");
        }


        public void WheelBtn_Up()
        {
            _wheelBtn.StateMachine.SendEvent("up");
        }

        public void WheelBtn_GoToNextBoard()
        {
            _wheelBtn.StateMachine.SendEvent("goToNextBoard");
        }

        public void Ribbon_RibbonOff()
        {
            _ribbon.StateMachine.SendEvent("ribbonOff");
        }

        public void Ribbon_RibbonShow()
        {
            _ribbon.StateMachine.SendEvent("ribbonShow");
        }

        public void Ribbon_RibbonLoop()
        {
            _ribbon.StateMachine.SendEvent("ribbonLoop");
        }

        public void Ribbon_RibbonOut()
        {
            _ribbon.StateMachine.SendEvent("ribbonOut");
        }



        public void RibbonTxt_Default()
        {
            _ribbon_txt.StateMachine.SendEvent("default");
        }

        public void RibbonTxt_Jackpots()
        {
            _ribbon_txt.StateMachine.SendEvent("jackpots");
        }

        public void RibbonTxt_Jackpot()
        {
            _ribbon_txt.StateMachine.SendEvent("jackpot");
        }



        public void BoostTimer_Default()
        {
            _boost_timer.StateMachine.SendEvent("default");
        }

        public void BoostTimer_ShowBoost()
        {
            _boost_timer.StateMachine.SendEvent("show_boost");
        }

        public void BoostTimer_HideBoost()
        {
            _boost_timer.StateMachine.SendEvent("hide_boost");
        }



        public void Timer_Day()
        {
            _timer.StateMachine.SendEvent("day");
        }

        public void Timer_Hours()
        {
            _timer.StateMachine.SendEvent("hours");
        }

        /// <summary>
        /// Each lookup searches under a node found earlier, for example panel, then Badges, then
        /// IndicatorMc, then Indicator, then progressBar, then bg_progress. Reordering these lines
        /// would dereference a field that is still null. All fields are assigned before the base
        /// call.
        /// </summary>
        protected override void InitializeComponents()
        {
            _panel = _sceneObject.FindById<ControlNode>("panel");
            _badges = _panel.FindById<ContainerNode>("Badges");
            _relegationLine = _panel.FindById<ContainerNode>("relegationLine");
            _progressGlow = _panel.FindById<ControlNode>("progressGlow");
            _wheelBtn = _panel.FindById<ButtonNode>("wheelBtn");
            _ribbon = _panel.FindById<ControlNode>("ribbon");
            _tooltipHolder = _panel.FindById<ContainerNode>("tooltipHolder");
            _progressBarHolder = _panel.FindById<ContainerNode>("progressBarHolder");
            _boost_timer = _panel.FindById<ControlNode>("boost_timer");
            _indicatorMc = _badges.FindById<ControlNode>("IndicatorMc");
            _indicatorRelegation = _relegationLine.FindById<ControlNode>("IndicatorRelegation");
            _ribbon_txt = _ribbon.FindById<ControlNode>("ribbon_txt");
            _timer = _boost_timer.FindById<ControlNode>("Timer");
            _indicator = _indicatorMc.FindById<WidgetNode>("Indicator");
            _indicatorRelegationIndicatorRelegation = _indicatorRelegation.FindById<WidgetNode>("IndicatorRelegation");
            _jackpots = _ribbon_txt.FindById<ContainerNode>("jackpots");
            _timerTxtHours = _timer.FindById<BitmapTextNode>("timerTxtHours");
            _timerTxtMinute = _timer.FindById<BitmapTextNode>("timerTxtMinute");
            _timerTxtSeconds = _timer.FindById<BitmapTextNode>("timerTxtSeconds");
            _progressBar = _indicator.FindById<ProgressBarNode>("progressBar");
            _progressBarRelegation = _indicatorRelegationIndicatorRelegation.FindById<ProgressBarNode>("progressBarRelegation");
            _txt = _jackpots.FindById<MultilineBitmapTextNode>("txt");
            _bg_progress = _progressBar.FindById<ControlNode>("bg_progress");
            _particles = _progressBar.FindById<ControlNode>("particles");
            _iButton = _progressBarRelegation.FindById<ButtonNode>("iButton");
            base.InitializeComponents();
        }
    }
}
