/*
 * Wraps a big video scene object whose resource path takes one number through DynamicSlotResource.
 * It drives the object through its state machine events.
 */
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot106.ReSpin.BigVideo
{
    [DynamicSlotResource("slot/big_video_{0}/scene.object")]
    public class Slot106BigVideoControl : UiControl
    {
        private readonly ControlNode _root;

        public Slot106BigVideoControl(AbstractNode rootNode)
            : base(rootNode)
        {
            _root = (ControlNode)rootNode;
        }

        public void Show()
        {
            _root.PostStateMachineEvent("show");
        }

        /// <summary>
        /// Returns an interval action for the hide event instead of hiding at once, so callers can
        /// place it in a sequence.
        /// </summary>
        public AbstractIntervalAction HideAndWait()
        {
            return _root.PostStateMachineEventAndWait("hide");
        }
    }
}
