using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot269.Sticky
{
    /// <summary>
    /// The green chip: the one shown at the other feature bets; one per reel position.
    /// </summary>
    [NotUniquePerMoment(30)]
    [SlotResource("slot/stickyicons/green/scene.object")]
    internal class Slot269GreenChipUiControl : Slot269ChipUiControlBase
    {
        public Slot269GreenChipUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }
    }
}
