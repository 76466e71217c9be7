/*
 * Control for the Frank character that posts appear, powerup, powerup_extra and exit events to its
 * scene state machine. Each method returns a task wrapped with the caller's token. The event
 * methods rely on _node, which InitializeComponents sets by casting the root to ControlNode.
 */
using System.Threading.Tasks;
using System.Threading;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Helpers;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Frank
{
    [NotUniquePerMoment(1), DynamicSlotResource("slot/features/character_{0}.object")]
    public class Slot276FrankUiControl : UiControl
    {
        private ControlNode _node;

        public Slot276FrankUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Set once after base initialization; any event method called before this point would
            // find _node null.
            _node = (ControlNode)_sceneObject;
        }
        
        public Task AppearAsync(CancellationToken token)
            => _node.PostStateMachineEventAsync("appear", token).WithCancellation(token);

        public Task PowerUpAsync(CancellationToken token)
            => _node.PostStateMachineEventAsync("powerup", token).WithCancellation(token);

        public Task PowerUpExtraAsync(CancellationToken token)
            => _node.PostStateMachineEventAsync("powerup_extra", token).WithCancellation(token);

        public Task ExitAsync(CancellationToken token)
            => _node.PostStateMachineEventAsync("exit", token).WithCancellation(token);
    }
}
