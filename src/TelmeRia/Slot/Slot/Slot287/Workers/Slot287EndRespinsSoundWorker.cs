/*
 * Worker that triggers the respin end sound and finishes at once. The returned task does not wait
 * for the sound, so the next worker can start immediately.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot137.Respins;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287EndRespinsSoundWorker : IWorker
{
    private readonly ISlot137RespinSoundsProvider _soundsProvider;

    public Slot287EndRespinsSoundWorker(ISlot137RespinSoundsProvider soundsProvider)
    {
        _soundsProvider = soundsProvider;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        _soundsProvider.PlayRespinEndSound();
        return Task.CompletedTask;
    }
}
