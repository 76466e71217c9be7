/*
 * Switches the bet either to the average bet or to the last bet.
 */
namespace TelmeRia.Shared.Slot.AverageBet
{
    public interface IAverageBetController
    {
        void SetAverageBet();
        void SetLastBet();
    }
}
