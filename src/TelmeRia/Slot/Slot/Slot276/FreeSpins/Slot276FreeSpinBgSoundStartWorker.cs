/*
 * Worker that starts the free-spin background sound only when free spins are starting or already
 * running. It completes synchronously in every case.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins;

internal class Slot276FreeSpinBgSoundStartWorker : IWorker
{
    private readonly Slot276FreeSpinBgSoundProvider _freeSpinBgSoundProvider;
    private readonly ICondition _isFreeSpins;

    public Slot276FreeSpinBgSoundStartWorker(Slot276FreeSpinBgSoundProvider freeSpinBgSoundProvider,
        IConditionProvider conditionProvider)
    {
        _freeSpinBgSoundProvider = freeSpinBgSoundProvider;
        _isFreeSpins = conditionProvider.GetCondition<ICondition>("IsFreeSpinsStartOrFreeSpins");
    }
    
    public Task DoWorkAsync(CancellationToken token)
    {
        // In any other state nothing is posted, so the sound is left as it was. The condition is
        // checked on every run, not cached.
        if (_isFreeSpins.IsSatisfied())
            _freeSpinBgSoundProvider.PlayFSSoundBg();
            
        return Task.CompletedTask;
    }
}
