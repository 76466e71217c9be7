/*
 * Drives the Dracula character's scene state machine and a child sound node. Appear and the idle
 * loop post to both nodes, while transform and static post synchronously. The returned task
 * follows the character node, not the sounds.
 */
using System.Threading.Tasks;
using System.Threading;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Helpers;
using Slots.Common.Screen;


namespace TelmeRia.Slot.Slot.Slot276.Characters.Dracula
{
    [NotUniquePerMoment(1), DynamicSlotResource("slot/features/character_{0}.object")]
    public class Slot276DraculaUiControl : UiControl
    {
        private ControlNode _node;
        private ControlNode _sounds;

        public Slot276DraculaUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _node = (ControlNode)_sceneObject;
            // The lookup is scoped to this character's own node.
            _sounds = _node.FindById<ControlNode>("character_0_sounds");
        }

        public void Static() => _node.PostStateMachineEvent("static");

        public Task AppearAsync(CancellationToken token)
        {
            // The sound event is started but not awaited, so callers wait only on the appear
            // animation.
            _sounds.PostStateMachineEventAsync("appears", token).WithCancellation(token);
            return _node.PostStateMachineEventAsync("appear", token).WithCancellation(token);
        }

        public Task IdleAsync(CancellationToken token)
            => _node.PostStateMachineEventAsync("idle", token).WithCancellation(token);

        public Task IdleLoopAsync(CancellationToken token)
        {
            // Neither task here is wrapped with WithCancellation, and only the character's task is
            // returned.
            _sounds.PostStateMachineEventAsync("idle_play", token);
            return _node.PostStateMachineEventAsync("idle_loop", token);
        }

        public void Transform() => _node.PostStateMachineEvent("transform");
    }
}
