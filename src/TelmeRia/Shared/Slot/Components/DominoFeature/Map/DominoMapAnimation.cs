/*
 * Wraps the progressive map's animation scene, whose path segments are the nodes matched by the
 * item_{0} pattern. The background and each segment change by posting named state-machine events.
 * GetSegmentAnimationAction returns the segment's anim event as an interval action that waits on
 * it, so callers can chain it with other actions.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Shared.Slot.Components.DominoFeature.Map
{
    [SlotResource("slot/feature/domino/popups/progressive_map/anims/scene.object")]
    public class DominoMapAnimation: UiControl
    {
        private List<ControlNode> _segments;
        
        public DominoMapAnimation(AbstractNode rootNode) : base(rootNode) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _segments = _sceneObject.FindAllByPattern<ControlNode>("item_{0}");
        }

        public void ShowBackground()
        {
            _sceneObject.PostStateMachineEvent("show");
        }

        public void ShowSegment(int segmentId)
        {
            // segmentId indexes the found segment list directly, so it must be below the number of
            // item nodes.
            _segments[segmentId].PostStateMachineEvent("static");
        }

        public AbstractIntervalAction GetSegmentAnimationAction(int segmentId)
        {
            return _segments[segmentId].PostStateMachineEventAndWait("anim");
        }
    }
}
