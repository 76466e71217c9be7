/*
 * A pooled UI control for an explosive icon, loaded from its scene resource and implementing
 * IMovableIcon by exposing itself as the node along with a settable position. Every animation
 * method posts an event to the "explosive_icons" node's state machine. The methods that return
 * interval actions wait for the state transition, so callers can run them in sequence; the void
 * methods post and return at once. All node references are found in InitializeComponents, so that
 * must run before any property or animation is used.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using Monosyne.Actions.Interval;
using Monosyne.Fsm;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot260.ExplosiveIcons
{
    [NotUniquePerMoment(25)]
    [SlotResource("slot/explosive_icons/scene.object")]
    public class Slot260ExplosiveIconUiControl : UiControl, IMovableIcon
    {
        private ControlNode _overlayText;
        /// <summary>
        /// This field caches the last posted overlay state, so the getter returns it without
        /// querying the node.
        /// </summary>
        private string _overlayTextState;
        private ControlNode _explosiveIcon;
        private BitmapTextNode _explosiveIconText;

        public AbstractNode Node => this;

        public Point CurrentPosition { get; set; }

        public string ExplosiveIconText
        {
            // The text is read from and written to the bitmap text renderer directly, with no
            // cached copy.
            get => _explosiveIconText.TextRenderer.Text;
            set => _explosiveIconText.TextRenderer.Text = value;
        }

        public string OverlayText
        {
            get => _overlayTextState;
            set
            {
                _overlayTextState = value;
                _overlayText.PostStateMachineEvent(_overlayTextState);
            }
        }

        public AbstractIntervalAction AnticipationAnim()
        {
            return _explosiveIcon.PostStateMachineEventAndWait("anticipation");
        }

        public AbstractIntervalAction TurnIntoSmallAnim()
        {
            // The result depends on the icon's current state. An icon left in "anticipation" by
            // AnticipationAnim receives "counter", and any other state receives "static".
            if (_explosiveIcon.IsInState("anticipation"))
                return _explosiveIcon.PostStateMachineEventAndWait("counter");

            return _explosiveIcon.PostStateMachineEventAndWait("static");
        }

        public void TurnIntoSmallWithoutAnim()
        {
            // This posts the same "static" event as the non-anticipation branch above, but does
            // not wait for the transition.
            _explosiveIcon.PostStateMachineEvent("static");
        }

        public void ShowAnim()
        {
            _explosiveIcon.PostStateMachineEvent("bet_increase");
        }

        public void RemoveAnim()
        {
            _explosiveIcon.PostStateMachineEvent("bet_decrease");
        }

        public AbstractIntervalAction TurnIntoWildAnim()
        {
            return _explosiveIcon.PostStateMachineEventAndWait("wild");
        }

        public AbstractIntervalAction TurnIntoBigAnim()
        {
            return _explosiveIcon.PostStateMachineEventAndWait("revert");
        }

        public Slot260ExplosiveIconUiControl(AbstractNode rootNode)
            : base(rootNode) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _overlayText = _sceneObject.FindById<ControlNode>("overlay_txt");
            _explosiveIconText = _sceneObject.FindById<BitmapTextNode>("txt");
            _explosiveIcon = _sceneObject.FindById<ControlNode>("explosive_icons");
        }
    }
}
