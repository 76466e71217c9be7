/*
 * Event carrying one bet value, given through the constructor.
 */
namespace TelmeRia.Slot.Slot.Slot238
{
    public class Slot238SetAverageBetEvent
    {
        public long Bet { get; set; }

        public Slot238SetAverageBetEvent(long bet)
        {
            Bet = bet;
        }
    }
}
