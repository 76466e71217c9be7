/*
 * Wraps one WolfMan character's scene object and turns its animations into tasks. After the base
 * setup, the root is held as a ControlNode, and each method posts one named event to its state
 * machine, wrapped with WithCancellation. Call the methods only after InitializeComponents.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot276.Characters.WolfMan
{
    /// <summary>
    /// The resource path template below is the same one the Hunter control uses.
    /// </summary>
    [NotUniquePerMoment(1)]
    [DynamicSlotResource("slot/features/character_{0}.object")]
    public class Slot276WolfManUiControl : UiControl
    {
        private ControlNode _node;

        public Slot276WolfManUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }


        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Throws InvalidCastException if the scene object is not a ControlNode.
            _node = (ControlNode) _sceneObject;
        }

        public Task AppearAsync(CancellationToken token)
        {
            return _node.PostStateMachineEventAsync("appear", token).WithCancellation(token);
        }

        public Task WinAsync(CancellationToken token)
        {
            return _node.PostStateMachineEventAsync("win", token).WithCancellation(token);
        }

        public Task LoseAsync(CancellationToken token)
        {
            return _node.PostStateMachineEventAsync("lose", token).WithCancellation(token);
        }

        public Task ActionAsync(CancellationToken token)
        {
            return _node.PostStateMachineEventAsync("action", token).WithCancellation(token);
        }
    }
}
