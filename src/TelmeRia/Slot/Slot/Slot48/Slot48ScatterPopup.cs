using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using TelmeRia.Slot.Slot.Slot65;

namespace TelmeRia.Slot.Slot.Slot48
{
    /// <summary>
    /// The pick popup of the machine's scatter scene: each "item_N" button reports its index once.
    /// </summary>
    [SlotResource("slot/popups/scatter/scene.object")]
    public class Slot48ScatterPopup : Slot65ScatterPopupBase
    {
        public Slot48ScatterPopup(ContainerNode node) : base(node)
        {
        }
    }
}
