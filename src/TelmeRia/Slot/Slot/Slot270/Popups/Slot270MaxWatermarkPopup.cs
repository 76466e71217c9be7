/*
 * A popup bound to the max-watermark scene resource. Init forwards the given state name as an
 * event to the scene's state machine.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    [SlotResource("slot/popups/max_watermark/scene.object")]
    public class Slot270MaxWatermarkPopup : PopupV3Layout<Unit>
    {
        public Slot270MaxWatermarkPopup(ContainerNode node) : base(node)
        {
        }

        public void Init(string state)
        {
            _sceneObject.PostStateMachineEvent(state);
        }
    }
}
