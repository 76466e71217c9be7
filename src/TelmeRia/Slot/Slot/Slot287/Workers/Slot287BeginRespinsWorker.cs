/*
 * Worker that starts the respins animation by delegating to the free-spin animation component,
 * returning that component's task unchanged with the same cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot287.FreeSpins;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287BeginRespinsWorker : IWorker
{
    private readonly Slot287FreeSpinAnimationComponent _animator;

    public Slot287BeginRespinsWorker(Slot287FreeSpinAnimationComponent animator)
    {
        _animator = animator;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        return _animator.BeginRespins(token);
    }
}
