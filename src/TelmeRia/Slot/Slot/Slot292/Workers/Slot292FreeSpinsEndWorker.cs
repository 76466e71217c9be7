/*
 * Ends free spins: clears the drawn win lines, disposes the sticky icons, then shows the end
 * popup. The returned task completes when the popup task does.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Slot.Slot292.Modules;

namespace TelmeRia.Slot.Slot.Slot292.Workers;

public class Slot292FreeSpinsEndWorker : IWorker
{
    private readonly IReelsLinesObject _lineRenderer;
    private readonly Slot292StickyIconsController _stickyIconsController;
    private readonly IFreeSpinsEndController _fsController;
    public Slot292FreeSpinsEndWorker(
        IFreeSpinsEndController fsController,
        IReelsLinesObject lineRenderer,
        Slot292StickyIconsController stickyIconsController)
    {
        _fsController = fsController;
        _lineRenderer = lineRenderer;
        _stickyIconsController = stickyIconsController;
    }
    public Task DoWorkAsync(CancellationToken token)
    {
        // Both cleanup calls run synchronously before the popup starts, so lines and sticky icons
        // are already gone while it is shown.
        _lineRenderer.DrawableLines.Clear();
        _stickyIconsController.DisposeStickyObjects();
        return _fsController.ShowPopupAsync(token);
    }
}
