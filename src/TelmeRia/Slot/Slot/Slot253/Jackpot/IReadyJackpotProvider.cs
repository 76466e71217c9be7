/*
 * Returns the id of the jackpot that is ready, as an int.
 */
namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public interface IReadyJackpotProvider
    {
        int GetReadyJackpotId();
    }
}
