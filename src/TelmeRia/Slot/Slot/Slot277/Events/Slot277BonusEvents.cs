/*
 * Message type that carries the identifier of a won jackpot.
 */
namespace TelmeRia.Slot.Slot.Slot277.Events
{
    public class Slot277BonusEvents
    {
        public class JackpotWin
        {
            public int JackpotId { get; set; }
        }
    }
}
