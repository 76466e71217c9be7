/*
 * Supplies the average bet as a double value.
 */
namespace TelmeRia.Shared.Slot.AverageBet
{
    public interface IAverageBetDataProvider
    {
        double GetAverageBet();
    }
}
