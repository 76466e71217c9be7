/*
 * Scene control for the Good Fortune animation, driven through the root node's state machine.
 * "show" plays it and "default" returns it to rest, either as fire-and-forget calls or as waitable
 * actions for a sequence.
 */
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot269.Fortune
{
    [SlotResource("slot/good_fortune/scene.object")]
    internal class Slot269GoodFortuneUiControl : UiControl
    {
        private ControlNode _root;

        public Slot269GoodFortuneUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The cast throws if the loaded scene root is not a ControlNode.
            _root = (ControlNode) _sceneObject;
        }

        public void Show() => _root.PostStateMachineEvent("show");

        public void Hide() => _root.PostStateMachineEvent("default");

        public AbstractIntervalAction GetShowAction()
        {
            return _root.PostStateMachineEventAndWait("show");
        }

        public AbstractIntervalAction GetHideAction()
        {
            return _root.PostStateMachineEventAndWait("default");
        }
    }
}
