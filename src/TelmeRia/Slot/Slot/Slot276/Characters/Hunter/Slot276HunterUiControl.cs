/*
 * Wraps one Hunter character's scene object and exposes its animations as tasks. After the base
 * setup, the root object is held as a ControlNode. Each public method posts one named event to
 * that node's state machine and returns the task wrapped with WithCancellation. The methods depend
 * on InitializeComponents having run first, because that is where the node is set.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Hunter
{
    /// <summary>
    /// The path template holds a {0} placeholder; the WolfMan control uses the same template.
    /// </summary>
    [DynamicSlotResource("slot/features/character_{0}.object")]
    public class Slot276HunterUiControl : UiControl
    {
        private ControlNode _node;

        public Slot276HunterUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }


        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The cast throws InvalidCastException if the scene object is not a ControlNode.
            _node = (ControlNode) _sceneObject;
        }

        public Task AppearAsync(CancellationToken token)
        {
            return _node.PostStateMachineEventAsync("appear", token).WithCancellation(token);
        }

        public Task IdleAsync(CancellationToken token)
        {
            return _node.PostStateMachineEventAsync("idle", token).WithCancellation(token);
        }

        public Task WinAsync(CancellationToken token)
        {
            return _node.PostStateMachineEventAsync("win", token).WithCancellation(token);
        }

        public Task LoseAsync(CancellationToken token)
        {
            return _node.PostStateMachineEventAsync("lose", token).WithCancellation(token);
        }

        public Task ShootAsync(CancellationToken token)
        {
            // The scene event for shooting is named "action", the same name that WolfMan's
            // ActionAsync posts.
            return _node.PostStateMachineEventAsync("action", token).WithCancellation(token);
        }
    }
}
