/*
 * Scatter game component for this slot that reuses Slot48's scatter popup type and passes the
 * given scatter type with a fixed false flag to the base.
 */
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Slot.Slot.Slot48;
using TelmeRia.Slot.Slot.Slot65;

namespace TelmeRia.Slot.Slot.Slot52
{
    internal class Slot52ScatterComponent : AdvancedScatterGameComponent<Slot48ScatterPopup>
    {
        public Slot52ScatterComponent(ScatterType scatterType) : base(scatterType, false)
        {
        }
    }
}
