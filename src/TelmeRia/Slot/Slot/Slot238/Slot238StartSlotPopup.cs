/*
 * Start-screen popup over a container node that adds nothing to its base.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.StartSlot.V3;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot238
{
    public class Slot238StartSlotPopup : StartSlotPopup
    {
        public Slot238StartSlotPopup(ContainerNode node) : base(node)
        {
        }
    }
}
