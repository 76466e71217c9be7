/*
 * Plays firework explosions asynchronously, cancellable by token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot269.Sticky
{
    public interface ISlot269FireworksController
    {
        Task ShowExplosionsAsync(CancellationToken token);
    }
}
