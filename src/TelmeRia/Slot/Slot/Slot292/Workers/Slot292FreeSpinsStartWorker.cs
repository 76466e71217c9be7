/*
 * Starts free spins by showing the start popup, then sticking the icons with the "transition"
 * state.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot292.Modules;

namespace TelmeRia.Slot.Slot.Slot292.Workers;

public class Slot292FreeSpinsStartWorker : IWorker
{
    private readonly IFreeSpinStartController _fsStartController;
    private readonly Slot292StickyIconsController _stickyIconsController;
    public Slot292FreeSpinsStartWorker(
        IFreeSpinStartController fsStartController,
        Slot292StickyIconsController stickyIconsController)
    {
        _fsStartController = fsStartController;
        _stickyIconsController = stickyIconsController;
    }

    public async Task DoWorkAsync(CancellationToken token)
    {
        // The two steps run in sequence under the same token, so icons are created only after the
        // popup task has completed.
        await _fsStartController.ShowPopupAsync(token);
        await _stickyIconsController.StickIconsAsync(token, "transition");
    }
}
