/*
 * Plays the free-spin win-line action with the sticky icons hidden, and shows them again once the
 * action has been awaited.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot292.Modules;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot292.Workers;

public class Slot292FreeSpinsWinLinesWorker : IWorker
{
    private readonly WinLineActionFactory _actionFactory;
    private readonly IFramePulse _framePulse;
    private readonly Slot292StickyIconsController _stickyIconsController;
    public Slot292FreeSpinsWinLinesWorker(
        WinLineActionFactory actionFactory,
        IFramePulse framePulse,
        Slot292StickyIconsController stickyIconsController)
    {
        _actionFactory = actionFactory;
        _framePulse = framePulse;
        _stickyIconsController = stickyIconsController;
    }

    public async Task DoWorkAsync(CancellationToken token)
    {
        // Icons are hidden before the action is built and started. They are restored only after
        // StartActionSafeAsync returns, so they stay hidden for the whole win-line sequence.
        _stickyIconsController.HideAllStickyIcons();
        
        var builder = _actionFactory.Create(WinLineActionType.FreeSpin);
        await _framePulse.StartActionSafeAsync(builder, token);
        
        _stickyIconsController.ShowHiddenStickyIcons();
    }
}
