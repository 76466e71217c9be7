/*
 * Drives a firework scene object only through state machine events built from a level number.
 */
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot269.Sticky
{
    /// <summary>
    /// A firework on a reel position: shown at its level ("show_2"), exploding at it ("win_2").
    /// </summary>
    [NotUniquePerMoment(30)]
    [SlotResource("slot/fireworks/scene.object")]
    internal class Slot269FireworkUiControl : UiControl
    {
        private ControlNode _root;

        public Slot269FireworkUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The scene object is cast to ControlNode, so a root of another node type fails here.
            _root = (ControlNode)_sceneObject;
        }

        public void Show(int level)
        {
            // Level 2 posts show_2; the event is posted without waiting for it.
            _root.PostStateMachineEvent($"show_{level}");
        }

        public Task WinAsync(int level)
        {
            // Unlike Show, this returns the posting task, so callers can await the win animation's
            // event.
            return _root.PostStateMachineEventAsync($"win_{level}");
        }

        public void Hide()
        {
            _root.PostStateMachineEvent("default");
        }
    }
}
