/*
 * Worker that posts the stop event to the free-spin background sound every time it runs, checks no
 * condition, and completes synchronously.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins;

internal class Slot276FreeSpinBgSoundStopWorker : IWorker
{
    private readonly Slot276FreeSpinBgSoundProvider _freeSpinBgSoundProvider;

    public Slot276FreeSpinBgSoundStopWorker(Slot276FreeSpinBgSoundProvider freeSpinBgSoundProvider,
        IConditionProvider conditionProvider)
    {
        _freeSpinBgSoundProvider = freeSpinBgSoundProvider;
    }
    
    public Task DoWorkAsync(CancellationToken token)
    {
        // Because the call is unconditional, stop is sent even when no free-spin sound was
        // started.
        _freeSpinBgSoundProvider.StopFSSoundBg();

        return Task.CompletedTask;
    }
}
