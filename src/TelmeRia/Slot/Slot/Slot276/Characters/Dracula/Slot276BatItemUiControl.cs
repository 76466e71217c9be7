/*
 * Wraps one bat item's scene object and drives its state machine. Default and Static post events
 * and return at once, while AnimAsync and ShowAsync return tasks wrapped with the caller's token
 * through WithCancellation, so callers can await the animation or the show step.
 */
using System.Threading.Tasks;
using System.Threading;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Helpers;
using Slots.Common.Screen;


namespace TelmeRia.Slot.Slot.Slot276.Characters.Dracula
{
    [NotUniquePerMoment(15), SlotResource("slot/features/character_0_item.object")]
    public class Slot276BatItemUiControl : UiControl
    {
        private ControlNode _node;

        public Slot276BatItemUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The cast expects the loaded scene object to be a ControlNode. Every event method
            // below uses _node, so those methods must run only after this initialization.
            _node = (ControlNode)_sceneObject;
        }

        public void Default() => 
            _node.PostStateMachineEvent("default");
        
        public void Static() => 
            _node.PostStateMachineEvent("static");
        
        public Task AnimAsync(CancellationToken token)
            => _node.PostStateMachineEventAsync("anim", token).WithCancellation(token);

        public Task ShowAsync(CancellationToken token)
            => _node.PostStateMachineEventAsync("show", token).WithCancellation(token);
    }
}
