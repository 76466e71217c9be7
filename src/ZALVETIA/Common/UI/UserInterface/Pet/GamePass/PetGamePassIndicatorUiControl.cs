/*
 * Drives a pet pass indicator built from a scene object: a button whose switch shows a locked or
 * unlocked look, and a countdown that shows either a day count or hours, minutes and seconds.
 * InitializeComponents resolves each node by id, walking down from the scene object through
 * parents already found. OnInitialize relays the button's clicks through SweetPassClicked. Callers
 * set the look with SetIndicatorState and refresh the countdown with UpdateTimer, and each state
 * change is one named event sent to a node's state machine.
 */
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;

namespace ZALVETIA.Common.UI.UserInterface.Pet.GamePass
{
    [SceneResource("Pet/MainPage/sweetPass.object")]
    public class PetGamePassIndicatorUiControl : UiControl
    {
        /// <summary>
        /// Raised on each click of _sweetPassBtn.
        /// </summary>
        public event Action SweetPassClicked;

        protected ControlNode _sweetPassStates;
        protected ButtonNode _sweetPassBtn;
        protected ControlNode _sweetPassSwitch;
        protected ControlNode _sweetPassLockedStates;
        protected ControlNode _sweetPassUnlockStates;
        protected SpriteNode _upgradeBtn;
        /// <summary>
        /// The hh, mm and ss fields carry their parent's name as a prefix because both _timer and
        /// _timerStates hold nodes with those ids.
        /// </summary>
        protected ContainerNode _timer;
        protected ControlNode _timerStates;
        protected BitmapTextNode _days;
        protected BitmapTextNode _timerss;
        protected BitmapTextNode _timerStatesss;
        protected BitmapTextNode _timermm;
        protected BitmapTextNode _timerStatesmm;
        protected BitmapTextNode _timerhh;
        protected BitmapTextNode _timerStateshh;

        public PetGamePassIndicatorUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// A span of two whole days or more shows "N Days", and anything shorter shows the hours
        /// state. For example, 2.00:00:00 gives "2 Days", while 1.05:07:09 gives "29", "07" and
        /// "09".
        /// </summary>
        public void UpdateTimer(TimeSpan timeSpan)
        {
            if (timeSpan.Days >= 2)
            {
                TimerStates_Days();
                _days.TextRenderer.Text = $"{timeSpan.Days} Days";
            }
            else
            {
                TimerStates_Hours();
                // TotalHours folds the whole days into the hours field. Floor drops the fraction,
                // and the :00 format pads to two digits.
                _timerStateshh.TextRenderer.Text = $"{Math.Floor(timeSpan.TotalHours):00}";
                _timerStatesmm.TextRenderer.Text = $"{timeSpan.Minutes:00}";
                _timerStatesss.TextRenderer.Text = $"{timeSpan.Seconds:00}";
            }
        }

        public void SetIndicatorState(DateTime endDateTime)
        {
            // Compared with UtcNow, so endDateTime must be in UTC to switch at the right moment.
            // An end time equal to now counts as locked.
            if (endDateTime > DateTime.UtcNow)
            {
                SweetPassSwitch_Unlocked();
                // If the switch still reports "locked", the unlock animation is sent. Otherwise
                // the settled unlocked state is sent.
                if (_sweetPassSwitch.IsInState("locked"))
                {
                    SweetPassUnlockStates_UnlockAnim();
                }
                else
                {
                    SweetPassUnlockStates_Unlocked();
                }
            }
            else
            {
                SweetPassSwitch_Locked();
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The lambda reads SweetPassClicked at click time, so handlers added later are still
            // called. With no handlers, the ?. makes the click do nothing.
            _sweetPassBtn.Clicked += () => SweetPassClicked?.Invoke();
        }

        /// <summary>
        /// Each helper from here on sends one fixed event name to one node's state machine. The
        /// names match the States constants.
        /// </summary>
        public void SweetPassStates_Enable()
        {
            _sweetPassStates.StateMachine.SendEvent("enable");
        }

        public void SweetPassStates_Disable()
        {
            _sweetPassStates.StateMachine.SendEvent("disable");
        }

        public void SweetPassBtn_Up()
        {
            _sweetPassBtn.StateMachine.SendEvent("up");
        }

        public void SweetPassSwitch_Locked()
        {
            _sweetPassSwitch.StateMachine.SendEvent("locked");
        }

        public void SweetPassSwitch_Unlocked()
        {
            _sweetPassSwitch.StateMachine.SendEvent("unlocked");
        }

        public void SweetPassLockedStates_Anim()
        {
            _sweetPassLockedStates.StateMachine.SendEvent("anim");
        }

        public void SweetPassLockedStates_Regular()
        {
            _sweetPassLockedStates.StateMachine.SendEvent("regular");
        }

        public void SweetPassLockedStates_Glow()
        {
            _sweetPassLockedStates.StateMachine.SendEvent("glow");
        }

        public void SweetPassUnlockStates_UnlockAnim()
        {
            _sweetPassUnlockStates.StateMachine.SendEvent("unlockAnim");
        }

        public void SweetPassUnlockStates_Unlocked()
        {
            _sweetPassUnlockStates.StateMachine.SendEvent("unlocked");
        }

        public void TimerStates_Hours()
        {
            _timerStates.StateMachine.SendEvent("hours");
        }

        public void TimerStates_Days()
        {
            _timerStates.StateMachine.SendEvent("days");
        }

        /// <summary>
        /// The order matters because each lookup searches inside a node found earlier. The switch
        /// comes from the button, the locked and unlock nodes come from the switch, and the timer
        /// nodes come from the unlock node.
        /// </summary>
        protected override void InitializeComponents()
        {
            _sweetPassStates = _sceneObject.FindById<ControlNode>("sweetPassStates");
            _sweetPassBtn = _sweetPassStates.FindById<ButtonNode>("sweetPassBtn");
            _sweetPassSwitch = _sweetPassBtn.FindById<ControlNode>("sweetPassSwitch");
            _sweetPassLockedStates = _sweetPassSwitch.FindById<ControlNode>("sweetPassLockedStates");
            _sweetPassUnlockStates = _sweetPassSwitch.FindById<ControlNode>("sweetPassUnlockStates");
            _upgradeBtn = _sweetPassLockedStates.FindById<SpriteNode>("upgradeBtn");
            _timer = _sweetPassUnlockStates.FindById<ContainerNode>("timer");
            _timerStates = _sweetPassUnlockStates.FindById<ControlNode>("timerStates");
            _days = _timerStates.FindById<BitmapTextNode>("days");
            _timerss = _timer.FindById<BitmapTextNode>("ss");
            // The same id is looked up under two parents, so which node you get depends on the
            // parent searched.
            _timerStatesss = _timerStates.FindById<BitmapTextNode>("ss");
            _timermm = _timer.FindById<BitmapTextNode>("mm");
            _timerStatesmm = _timerStates.FindById<BitmapTextNode>("mm");
            _timerhh = _timer.FindById<BitmapTextNode>("hh");
            _timerStateshh = _timerStates.FindById<BitmapTextNode>("hh");

            // The base method runs only after every field has been assigned.
            base.InitializeComponents();
        }

        /// <summary>
        /// The helpers above pass string literals rather than these constants. Editing a constant
        /// therefore does not change the event that is sent.
        /// </summary>
        public static class States
        {
            public const string Enable = "enable";
            public const string Disable = "disable";
            public const string Up = "up";
            public const string Locked = "locked";
            public const string Unlocked = "unlocked";
            public const string Anim = "anim";
            public const string Regular = "regular";
            public const string Glow = "glow";
            public const string UnlockAnim = "unlockAnim";
            public const string Hours = "hours";
            public const string Days = "days";
        }
    }
}
