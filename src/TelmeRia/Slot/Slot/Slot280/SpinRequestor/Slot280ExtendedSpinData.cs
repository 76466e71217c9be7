/*
 * Holds one slot mode id as extended spin data through IExtendedSpinData.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot280.SpinRequestor
{
    public class Slot280ExtendedSpinData : IExtendedSpinData
    {
        public int slotModeId { get; set; }
    }
}
