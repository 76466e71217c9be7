/*
 * Shows the free spins start and retrigger popups for a collectible feature value, both awaitable
 * and cancellable.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    public interface ISlot270StartFreeSpinsPopupController
    {
        Task ShowStartFreeSpinsPopupAsync(int collectibleFeatureValue, CancellationToken token);
        Task ShowRetriggerPopupAsync(int collectibleFeatureValue, CancellationToken token);
    }
}
