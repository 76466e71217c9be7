/*
 * Binds the scene nodes of a tournament popup layout and drives them by sending named events to
 * their state machines. InitializeComponents resolves every node by id, with each lookup searching
 * under a parent found just before it, and only then calls the base. OnInitialize then hooks the
 * close and info buttons, so it relies on those fields already being filled. Callers switch visual
 * states through the paired methods, write two independent hh:mm:ss countdowns through the timer
 * updates, and fill the exposed holders with their own content.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.Tournaments
{
    [SceneResource("Tournaments/Popup/basePopup.object")]
    public class TournamentsBasePopup : PopupV3Layout<Monosyne.Unit>
    {
        /// <summary>
        /// Root control of the popup. Every other node is found beneath it, directly or through
        /// placeholders, timersStates, closeShowStates and infoShowStates.
        /// </summary>
        protected ControlNode _mainContent;
        protected RenderStatesNode _placeholders;
        protected ControlNode _timersStates;
        protected ControlNode _closeShowStates;
        protected ControlNode _infoShowStates;
        protected ContainerNode _effectHolder;
        protected ContainerNode _coinsFlyingHolder;
        protected ContainerNode _contentHolder;
        protected ContainerNode _logoHolder;
        protected ContainerNode _timerClock;
        protected ContainerNode _timer;
        protected ButtonNode _closeBtn;
        protected ButtonNode _infoBtn;
        /// <summary>
        /// These are two parallel sets of hours, minutes, seconds and delimeter nodes. The
        /// _timerClock fields belong to the timerClock container and are written by
        /// UpdateFeatureTimer. The _timer fields belong to the timer container and are written by
        /// UpdateThresholdTimer.
        /// </summary>
        protected BitmapTextNode _timerClockhours;
        protected BitmapTextNode _timerhours;
        protected BitmapTextNode _timerClockminutes;
        protected BitmapTextNode _timerminutes;
        protected BitmapTextNode _timerClockseconds;
        protected BitmapTextNode _timerseconds;
        protected ContainerNode _timerClockdelimeter;
        protected ContainerNode _timerdelimeter;

        public ContainerNode ContentHolder => _contentHolder;
        public ContainerNode LogoHolder => _logoHolder;
        /// <summary>
        /// BackgroundHolder hands out the effectHolder node, so the public name and the field name
        /// differ.
        /// </summary>
        public ContainerNode BackgroundHolder => _effectHolder;
        public ContainerNode FlyCoinsHolder => _coinsFlyingHolder;
        /// <summary>
        /// Raised from the info button's Clicked handler wired in OnInitialize; with no subscribers
        /// a click does nothing further.
        /// </summary>
        public event Action InfoBtnClicked;

        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.UnderControl;

        public TournamentsBasePopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Both subscriptions dereference button fields, so OnInitialize must run after
            // InitializeComponents has assigned them, or it throws a NullReferenceException. The
            // close button calls the base Close directly, while the info button only forwards to
            // InfoBtnClicked.
            _closeBtn.Clicked += Close;
            _infoBtn.Clicked += () => InfoBtnClicked?.Invoke();
        }

        public void ShowIntroAnimation()
        {
            MainContent_Show();
        }

        public void UpdateThresholdTimer(TimeSpan timeSpan)
        {
            // Hours come from TotalHours truncated to int, so they do not wrap at 24, while
            // minutes and seconds are the 0–59 components. For example, 1 day 2 h 5 min 9 s shows
            // 26, 05, 09. The 00 format pads to two digits but does not cap, so 100 hours or more
            // show three digits, and a negative span shows minus signs.
            _timerhours.TextRenderer.Text = $"{(int)timeSpan.TotalHours:00}";
            _timerminutes.TextRenderer.Text = $"{timeSpan.Minutes:00}";
            _timerseconds.TextRenderer.Text = $"{timeSpan.Seconds:00}";
        }

        public void UpdateFeatureTimer(TimeSpan timeSpan)
        {
            // Same formatting as UpdateThresholdTimer, but written to the timerClock nodes, so the
            // two countdowns can show different values.
            _timerClockhours.TextRenderer.Text = $"{(int)timeSpan.TotalHours:00}";
            _timerClockminutes.TextRenderer.Text = $"{timeSpan.Minutes:00}";
            _timerClockseconds.TextRenderer.Text = $"{timeSpan.Seconds:00}";
        }

        public void MainContent_Show()
        {
            // Each of these methods sends one literal event name to one node's state machine. The
            // literals match the constants in States but are not read from them, so changing a
            // constant alone does not change what is sent.
            _mainContent.StateMachine.SendEvent("show");
        }

        public void MainContent_Hide()
        {
            _mainContent.StateMachine.SendEvent("hide");
        }

        public void MainContent_Init()
        {
            _mainContent.StateMachine.SendEvent("init");
        }

        public void TimersStates_TimerOne()
        {
            _timersStates.StateMachine.SendEvent("timerOne");
        }

        public void TimersStates_TimerEnded()
        {
            _timersStates.StateMachine.SendEvent("timerEnded");
        }

        public void TimersStates_Ended()
        {
            _timersStates.StateMachine.SendEvent("ended");
        }

        public void TimersStates_TimerTwo()
        {
            _timersStates.StateMachine.SendEvent("timerTwo");
        }

        public void TimersStates_Hide()
        {
            _timersStates.StateMachine.SendEvent("hide");
        }

        public void CloseShowStates_Show()
        {
            _closeShowStates.StateMachine.SendEvent("show");
        }

        public void CloseShowStates_Hide()
        {
            _closeShowStates.StateMachine.SendEvent("hide");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void InfoShowStates_Show()
        {
            _infoShowStates.StateMachine.SendEvent("show");
        }

        public void InfoShowStates_Hide()
        {
            _infoShowStates.StateMachine.SendEvent("hide");
        }

        public void InfoBtn_Up()
        {
            _infoBtn.StateMachine.SendEvent("up");
        }
        protected override void InitializeComponents()
        {
            // Order matters here: each FindById searches beneath a node assigned on an earlier
            // line, so moving a lookup above its parent's would call FindById on a null field. The
            // base InitializeComponents is called only after every field is set.
            _mainContent = _sceneObject.FindById<ControlNode>("mainContent");
            _placeholders = _mainContent.FindById<RenderStatesNode>("placeholders");
            _timersStates = _mainContent.FindById<ControlNode>("timersStates");
            _closeShowStates = _mainContent.FindById<ControlNode>("closeShowStates");
            _infoShowStates = _mainContent.FindById<ControlNode>("infoShowStates");
            _effectHolder = _placeholders.FindById<ContainerNode>("effectHolder");
            _coinsFlyingHolder = _placeholders.FindById<ContainerNode>("coinsFlyingHolder");
            _contentHolder = _placeholders.FindById<ContainerNode>("contentHolder");
            _logoHolder = _placeholders.FindById<ContainerNode>("logoHolder");
            _timerClock = _timersStates.FindById<ContainerNode>("timerClock");
            _timer = _timersStates.FindById<ContainerNode>("timer");
            _closeBtn = _closeShowStates.FindById<ButtonNode>("closeBtn");
            _infoBtn = _infoShowStates.FindById<ButtonNode>("infoBtn");
            _timerClockhours = _timerClock.FindById<BitmapTextNode>("hours");
            // The ids hours, minutes, seconds and delimeter repeat under timerClock and timer;
            // searching from different parents keeps the two sets apart.
            _timerhours = _timer.FindById<BitmapTextNode>("hours");
            _timerClockminutes = _timerClock.FindById<BitmapTextNode>("minutes");
            _timerminutes = _timer.FindById<BitmapTextNode>("minutes");
            _timerClockseconds = _timerClock.FindById<BitmapTextNode>("seconds");
            _timerseconds = _timer.FindById<BitmapTextNode>("seconds");
            _timerClockdelimeter = _timerClock.FindById<ContainerNode>("delimeter");
            _timerdelimeter = _timer.FindById<ContainerNode>("delimeter");
            base.InitializeComponents();
        }
        /// <summary>
        /// Event names sent by the methods above, exposed publicly as constants.
        /// </summary>
        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Init = "init";
            public const string TimerOne = "timerOne";
            public const string TimerEnded = "timerEnded";
            public const string Ended = "ended";
            public const string TimerTwo = "timerTwo";
            public const string Up = "up";
        }
    }
}
