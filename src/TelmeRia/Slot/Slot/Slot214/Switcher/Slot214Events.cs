/*
 * Message types for the Slot214 event aggregator: a new free spin mode id, a new slot mode, and a
 * scatter landing that carries no data.
 */
namespace TelmeRia.Slot.Slot.Slot214.Switcher
{
    public class Slot214Events
    {
        public class FreeSpinsModeUpdated
        {
            public int ModeId { get; }

            public FreeSpinsModeUpdated(int modeId)
            {
                ModeId = modeId;
            }
        }

        public class SlotModeChanged
        {
            public SlotMode SlotMode { get; }

            public SlotModeChanged(SlotMode slotMode)
            {
                SlotMode = slotMode;
            }
        }

        public class ScatterLanded
        {
        }
    }
}
