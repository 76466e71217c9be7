/*
 * Restores free spins by sticking the icons straight into "state_1", with no start popup. It
 * completes when StickIconsAsync does.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot292.Modules;

namespace TelmeRia.Slot.Slot.Slot292.Workers;

public class Slot292FreeSpinsRecoveryWorker : IWorker
{
    private readonly Slot292StickyIconsController _stickyIconsController;
    public Slot292FreeSpinsRecoveryWorker(Slot292StickyIconsController stickyIconsController)
    {
        _stickyIconsController = stickyIconsController;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        return _stickyIconsController.StickIconsAsync(token, "state_1");
    }
}
