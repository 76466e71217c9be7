/*
 * Prepares the screen when free spins begin. It applies the average bet, refreshes the fake reels,
 * lets the companion react, shows the start popup and then switches to the free-spins background,
 * strictly in that order.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot278.Background;
using TelmeRia.Slot.Slot.Slot278.Companion;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic;

public class Slot279FreeSpinsStartWorker : IWorker
{
    private readonly IFreeSpinStartController _fsStartController;
    private readonly IFakeReelsController _fakeReelsController;
    private readonly IAverageBetController _averageBetController;
    private readonly ISlot278CompanionController _companionController;
    private readonly Slot278BackgroundController _backgroundController;

    public Slot279FreeSpinsStartWorker(IFreeSpinStartController fsStartController,
        IFakeReelsController fakeReelsController,
        IAverageBetController averageBetController,
        ISlot278CompanionController companionController,
        Slot278BackgroundController backgroundController)
    {
        _fsStartController = fsStartController;
        _fakeReelsController = fakeReelsController;
        _averageBetController = averageBetController;
        _companionController = companionController;
        _backgroundController = backgroundController;
    }

    public async Task DoWorkAsync(CancellationToken token)
    {
        _averageBetController.SetAverageBet();
        _fakeReelsController.UpdateFakeReels();
        // These calls are awaited in sequence, so the popup appears only after the companion
        // reaction completes, and the background changes only after the popup task completes. If
        // either awaited call throws, for example on cancellation, the background is not switched.
        await _companionController.ReactToProgressAsync(token);
        await _fsStartController.ShowPopupAsync(token);
        _backgroundController.ShowFreeSpinBackground();
    }
}
