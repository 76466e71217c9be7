/*
 * Carries the id and prize pool of a triggered jackpot to its listeners.
 */
namespace TelmeRia.Slot.Slot.Slot184.Events
{
    internal class Slot184JackpotEvent
    {
        public int JackpotId;
        public double PrizePool;

        public Slot184JackpotEvent(int jackpotId, double prizePool)
        {
            JackpotId = jackpotId;
            PrizePool = prizePool;
        }
    }
}
