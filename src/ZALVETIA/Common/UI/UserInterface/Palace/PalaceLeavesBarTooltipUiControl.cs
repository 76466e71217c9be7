/*
 * Wraps a tooltip scene object that holds a countdown timer, finding the tooltip control and its
 * hours, minutes and seconds labels once during component initialization. Show and Hide pass
 * events to the tooltip's state machine, and the three write-only text properties put
 * caller-formatted strings straight into the labels. The node fields stay null until
 * InitializeComponents has run, so every other member depends on it having run first.
 */
using ZALVETIA.Common.UI.UserInterface.Lobby;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    [SceneResource("Palace/UiComponents/leavesBoosterTooltip.object")]
    public class PalaceLeavesBarTooltipUiControl : UiControl, IHoursMinutesSecondsTimer, IFormatTimer
    {
        /// <summary>
        /// The event methods below send string literals, not these constants, so a change here does
        /// not change the events that are actually sent.
        /// </summary>
        public static class States
        {
            public const string Hidden = "hidden"; // "hidden" 
            public const string Show = "show"; // "show" 
            public const string Hide = "hide"; // "hide" 
        }

        protected ControlNode _leavesBoosterTooltip;
        protected RenderStatesNode _timer;
        protected BitmapTextNode _seconds;
        protected BitmapTextNode _minutes;
        protected BitmapTextNode _hours;

        public PalaceLeavesBarTooltipUiControl(AbstractNode rootNode) : base(rootNode) { }

        public void Show()
        {
            LeavesBoosterTooltip_Show();
        }

        public void Hide()
        {
            LeavesBoosterTooltip_Hide();
        }

        /// <summary>
        /// Setters only, with no formatting or validation: whatever string the caller passes,
        /// including an empty one, is shown as is.
        /// </summary>
        public string SecondsText
        {
            set => _seconds.TextRenderer.Text = value;
        }

        public string MinutesText
        {
            set => _minutes.TextRenderer.Text = value;
        }

        public string HoursText
        {
            set => _hours.TextRenderer.Text = value;
        }

        public void SwitchToHoursMinutesSecondsState()
        {
        }

        /// <summary>
        /// Sends "hidden", the same value as States.Hidden, to the tooltip's state machine; Show
        /// and Hide are the public wrappers for the other two events.
        /// </summary>
        public void LeavesBoosterTooltip_Hidden()
        {
            _leavesBoosterTooltip.StateMachine.SendEvent("hidden");
        }
        public void LeavesBoosterTooltip_Show()
        {
            _leavesBoosterTooltip.StateMachine.SendEvent("show");
        }
        public void LeavesBoosterTooltip_Hide()
        {
            _leavesBoosterTooltip.StateMachine.SendEvent("hide");
        }

        /// <summary>
        /// Each lookup searches inside the node found just before it (tooltip, then timer, then
        /// labels), so the order matters, and the fields are set before the base initialization
        /// runs.
        /// </summary>
        protected override void InitializeComponents()
        {
            _leavesBoosterTooltip = _sceneObject.FindById<ControlNode>("leavesBoosterTooltip");
            _timer = _leavesBoosterTooltip.FindById<RenderStatesNode>("timer");
            _seconds = _timer.FindById<BitmapTextNode>("seconds");
            _minutes = _timer.FindById<BitmapTextNode>("minutes");
            _hours = _timer.FindById<BitmapTextNode>("hours");

            base.InitializeComponents();
        }
    }
}
