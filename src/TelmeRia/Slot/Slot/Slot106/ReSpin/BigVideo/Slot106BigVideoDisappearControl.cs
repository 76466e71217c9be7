/*
 * Wraps the big-video disappear scene object. It exposes only an action that posts the show event
 * and waits, which the respin big video runs while hiding.
 */
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot106.ReSpin.BigVideo
{
    [SlotResource("slot/big_video_disappear/scene.object")]
    public class Slot106BigVideoDisappearControl : UiControl
    {
        private readonly ControlNode _root;

        public Slot106BigVideoDisappearControl(AbstractNode rootNode)
            : base(rootNode)
        {
            _root = (ControlNode)rootNode;
        }

        public AbstractIntervalAction ShowAndWait()
        {
            return _root.PostStateMachineEventAndWait("show");
        }
    }
}
