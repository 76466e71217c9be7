using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot269.Sticky
{
    /// <summary>
    /// The red chip: a premium chip, the one shown at the default feature bet; one per reel position.
    /// </summary>
    [NotUniquePerMoment(30)]
    [SlotResource("slot/stickyicons/red/scene.object")]
    internal class Slot269RedChipUiControl : Slot269ChipUiControlBase
    {
        public Slot269RedChipUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }
    }
}
