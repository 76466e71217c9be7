using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Slot.Slot125.Popups;

namespace TelmeRia.Slot.Slot.Slot178.Denomination.Popup
{
    /// <summary>
    /// The start popups of slot 178 (and 195, 219): the start popup and then the bet selection, as slot 125's,
    /// with the denomination helper its module registers.
    /// </summary>
    internal class Slot178StartSlotPopupsComponent : Slot125StartSlotPopupsComponent
    {
        public Slot178StartSlotPopupsComponent(IDenominationHelper denominationHelper) : base(denominationHelper)
        {
        }
    }
}
