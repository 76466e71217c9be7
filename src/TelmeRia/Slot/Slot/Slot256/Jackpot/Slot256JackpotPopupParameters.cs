/*
 * Immutable bundle of a jackpot win amount, jackpot id and multiplier, set once in the
 * constructor.
 */
namespace TelmeRia.Slot.Slot.Slot256.Jackpot
{
    public class Slot256JackpotPopupParameters
    {
        public long WinAmount { get; }
        public int JackpotId { get; }
        public int Multiplier { get; }

        public Slot256JackpotPopupParameters(long winAmount, int jackpotId, int multiplier)
        {
            WinAmount = winAmount;
            JackpotId = jackpotId;
            Multiplier = multiplier;
        }
    }
}
