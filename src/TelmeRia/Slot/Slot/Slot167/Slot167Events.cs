/*
 * Message types that this slot's components receive through IListener handlers; the first four are
 * empty signals and only PrepareForFeatureSpin carries a value.
 */
namespace TelmeRia.Slot.Slot.Slot167
{
    public class Slot167Events
    {
        public class BigVideoDone { }

        public class SlotLock { }

        public class SlotUnlock { }

        public class OneTimeLineActionDone { }
        
        public class PrepareForFeatureSpin
        {
            public readonly bool IsScatterOnLastSpin;
            
            public PrepareForFeatureSpin(bool isScatterOnLastSpin)
            {
                IsScatterOnLastSpin = isScatterOnLastSpin;
            }
        }
    }
}
