/*
 * Scene control for one flying diamond item; it is its own node and implements IMovableIcon, and
 * SetState changes its look by posting the given state name as an event to the scene object's
 * state machine.
 */
using TelmeRia.Shared.Slot.Components.MovableIcons;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot283.Bonus
{
    [NotUniquePerMoment(5)]
    [DynamicSlotResource("slot/fly_item_cont_{0}.object")]
    public class Slot283DiamondObjectUiControl : UiControl, IMovableIcon
    {
        public AbstractNode Node => this;
        public Point CurrentPosition { get; set; }

        public Slot283DiamondObjectUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void SetState(string state)
        {
            _sceneObject.PostStateMachineEvent(state);
        }
    }
}
