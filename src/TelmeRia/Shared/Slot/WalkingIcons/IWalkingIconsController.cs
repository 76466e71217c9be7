/*
 * Walking icons contract: create and move icons asynchronously with cancellation, and remove them
 * synchronously.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.WalkingIcons
{
    public interface IWalkingIconsController
    {
        Task CreateIconsAsync(CancellationToken token);
        Task MoveIconsAsync(CancellationToken token);
        void RemoveIcons();
    }
}
