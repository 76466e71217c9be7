using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Multi win popup for Slot 178
    /// </summary>
    [SlotResource("slot/popups/allwinsmulti/scene.object")]
    public class Slot178MultiWinPopup : PopupV3Layout<Unit>
    {
        public Slot178MultiWinPopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Returning false keeps the back navigation from closing the popup.
        /// </summary>
        public override bool OnNavigateBack()
        {
            //We're disabling the back navigation
            return false;
        }
    }
}
