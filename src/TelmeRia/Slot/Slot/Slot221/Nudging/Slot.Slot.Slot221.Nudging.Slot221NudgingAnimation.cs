/*
 * Nudging animation control. ShowAsync returns an action that posts "show" and waits for it, while
 * Hide jumps straight back to "default" without waiting.
 */
namespace TelmeRia.Slot.Slot.Slot221.Nudging
{
    using JetBrains.Annotations;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Scene.Resources.Slot;
    using Slots.Common.Screen;
    using Slots.Common.StagesBase;
    using static Monosyne.Ext.NodeExtensions;

    [NotUniquePerMoment(5)]
    [SlotResource("slot/nudging/scene.object")]
    public class Slot221NudgingAnimation : UiControl
    {
        private ControlNode _sceneNode;

        public Slot221NudgingAnimation([NotNull] AbstractNode rootNode)
            : base(rootNode)
        { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The root must be a ControlNode or the cast throws. Until this runs, _sceneNode is
            // null, so the control must be initialized before ShowAsync or Hide.
            _sceneNode = (ControlNode)_sceneObject;
        }

        public Monosyne.Actions.Interval.AbstractIntervalAction ShowAsync()
        {
            return _sceneNode.PostStateMachineEventAndWait("show");
        }

        public void Hide()
        {
            _sceneNode.PostStateMachineEvent("default");
        }
    }
}
