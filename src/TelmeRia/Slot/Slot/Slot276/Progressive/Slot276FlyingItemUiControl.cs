/*
 * A reel overlay item that a factory creates for one feature. It can be moved as an IMovableIcon
 * and is driven through its scene node's state machine.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    [NotUniquePerMoment(5)]
    [DynamicSlotResource("slot/features/flying_item_{0}.object")]
    public class Slot276FlyingItemUiControl : UiControl, IMovableIcon
    {
        private ControlNode _node;

        public AbstractNode Node => this;
        public Point CurrentPosition { get; set; }
        public int FeatureId { get; set; }

        public Slot276FlyingItemUiControl(AbstractNode rootNode) 
            : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Every state-machine call below goes through _node, so none of them works until
            // initialization has run. If the scene object is not a ControlNode, the cast throws
            // InvalidCastException.
            _node = (ControlNode) _sceneObject;
        }

        public Task AnimAsync(CancellationToken token)
        {
            // Unlike Static and Default, this call returns a task that the caller can await. The
            // progressive sequence waits on it before the item starts to fly.
            return _node.PostStateMachineEventAsync("anim", token);
        }

        public void Static()
        {
            _node.PostStateMachineEvent("static");
        }

        public void Default()
        {
            _node.PostStateMachineEvent("default");
        }
    }
}
