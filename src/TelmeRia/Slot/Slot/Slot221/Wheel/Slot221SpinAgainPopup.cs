/*
 * Popup tied by its SlotResource attribute to the spin-again scene object, adding nothing to the
 * base layout built from the root node.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot221.Wheel
{
    [SlotResource("slot/popups/spin_again/scene.object")]
    public class Slot221SpinAgainPopup : PopupV3Layout<Unit>
    {
        public Slot221SpinAgainPopup(ContainerNode rootNode) : base(rootNode)
        {
        }
    }
}
