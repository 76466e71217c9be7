using TelmeRia.Shared.Slot.Common.Events;

namespace TelmeRia.Slot.SlotCommon.Slot166
{
    /// <summary>
    /// Asks which jackpot tier the prize Prize belongs to: the listener sets Index and calls Release,
    /// which completes Task.
    /// </summary>
    public class Slot166GetJackpotIndexEvent : AwaitEvent
    {
        public double Prize { get; }

        public int Index { get; set; }

        public Slot166GetJackpotIndexEvent(double prize)
        {
            Prize = prize;
        }
    }
}
