/*
 * Stores the last won jackpot's id and amount, with set, clear and existence check.
 */
namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public interface ILastJackpotWonProvider
    {
        int Id { get; }
        bool Exist { get; }
        long WinAmount { get; }
        
        void SetJackpot(int id, long amount);
        void ClearJackpot();
    }
}
