using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Stops the icon videos of slot 178 while a bonus runs: the icons up to the duplicate interval and their
    /// duplicates (id + interval), the ids Slot178SymbolIconModel and the icons value provider use.
    /// </summary>
    internal class Slot178DeinitSlotVideosComponent : DeinitializeIconsVideoComponent
    {
        public Slot178DeinitSlotVideosComponent(int duplicateIconIndexInterval)
            : base(2 * duplicateIconIndexInterval + 1)
        {
        }
    }
}
