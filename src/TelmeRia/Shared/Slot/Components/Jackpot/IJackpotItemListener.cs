/*
 * Pairs Subscribe and Unsubscribe calls for listening to a jackpot item.
 */
namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    public interface IJackpotItemListener
    {
        void Subscribe();

        void Unsubscribe();
    }
}
