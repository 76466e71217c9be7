/*
 * Supplies a ProgressByBetModel through one parameterless call.
 */
namespace TelmeRia.Shared.Slot.Progress
{
    public interface IProgressByBetDataProvider
    {
        ProgressByBetModel GetData();
    }
}
