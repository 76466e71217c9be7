/*
 * Queues jackpot item animations from the current prize to a new prize, then processes them.
 */
namespace TelmeRia.Slot.Slot.Slot166.Jackpot
{
    public interface IAnimationStrategy
    {
        void AddAction(Slot166JackpotItem jackpotItem, long currentPrize, long prize);
        void ProcessActions();
        void Deinitialize();
    }
}
