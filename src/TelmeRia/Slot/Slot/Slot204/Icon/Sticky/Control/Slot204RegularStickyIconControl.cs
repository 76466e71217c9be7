/*
 * Wraps one sticky-icon scene object and drives it by posting event ids to the state machine of
 * one child node. After base initialization it finds the child named by IconName and that child's
 * coins text field. Show, Hide and the waitable variants only post state ids. The respin subclass
 * changes which child is used and adds a waitable win state. InitializeComponents must run before
 * any other member, since they all use _icon.
 */
using Slots.Common.Scene.Resources.Slot;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common.Screen;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot204.Icon.Sticky.Control
{
    [SlotResource("slot/stickyicons/scene.object")]
    public class Slot204RegularStickyIconControl : UiControl
    {
        /// <summary>
        /// Read only during InitializeComponents, so an override picks a different child node
        /// inside the same scene object.
        /// </summary>
        protected virtual string IconName => "regular";
        private ControlNode _icon;
        private BitmapTextNode _coinsTextField;

        public Slot204RegularStickyIconControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _icon = _sceneObject.FindById<ControlNode>(IconName);
            _coinsTextField = _icon.FindById<BitmapTextNode>("coins_txt");
        }

        public void SetCoinsAmount(string value)
        {
            // The displayed text always gets a leading dollar sign, so a value of "1.5K" shows as
            // "$1.5K".
            _coinsTextField.TextRenderer.Text = $"${value}";
        }

        public void Show(int iconId)
        {
            // The id is the Show state name, an underscore and the icon id, so each icon id
            // reaches its own scene state.
            SetState($"{DefaultSlotStates.Show}_{iconId}");
        }

        public void Hide()
        {
            SetState(DefaultSlotStates.Default);
        }
        protected void SetState(string stateId)
        {
            _icon.PostStateMachineEvent(stateId);
        }
        /// <summary>
        /// The returned action completes when the posted state finishes, so callers can sequence
        /// work after it.
        /// </summary>
        protected AbstractIntervalAction SetStateAndWait(string stateId)
        {
            return _icon.PostStateMachineEventAndWait(stateId);
        }
    }

    public class Slot204ReSpinStickyIconControl : Slot204RegularStickyIconControl
    {
        protected override string IconName => "respin";
        public Slot204ReSpinStickyIconControl(AbstractNode rootNode) : base(rootNode)
        { }

        public AbstractIntervalAction SetWinStateAndWait(int iconId)
        {
            // Called by the giant component to play the win state for the same icon id that was
            // used when the icon was shown.
            return SetStateAndWait($"{DefaultSlotStates.Win}_{iconId}");
        }
    }
}
