/*
 * Holds the most recently won jackpot's id and amount. Exist depends only on the amount being
 * above zero, so a new instance, with id 0, and a cleared one, with id -1, both report no jackpot.
 */
namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public class Slot253LastJackpotWonProvider : ILastJackpotWonProvider
    {
        public int Id { get; private set; }

        public bool Exist => WinAmount > 0;
        public long WinAmount { get; private set; }

        public void SetJackpot(int id, long amount)
        {
            Id = id;
            WinAmount = amount;
        }

        public void ClearJackpot()
        {
            Id = -1;
            WinAmount = 0;
        }
    }
}
