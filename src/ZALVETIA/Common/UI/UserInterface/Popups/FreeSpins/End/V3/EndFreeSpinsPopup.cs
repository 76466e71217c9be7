using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.End.V3
{
    /// <summary>
    /// The end of free spins popup from the slot's common scene.
    /// </summary>
    [SlotResource("slot/popups/freespins/scene.object")]
    public class EndFreeSpinsPopup : EndFreeSpinsPopupBase
    {
        public EndFreeSpinsPopup(ContainerNode node) : base(node)
        {
        }
    }
}
