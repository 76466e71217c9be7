/*
 * Worker that shows the free-spins start popup when free spins are starting or running, and
 * otherwise returns a completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins;

internal class Slot276StartFreeSpinsWorker : IWorker
{
    private readonly IFreeSpinStartController _freeSpinStartController;
    private readonly ICondition _isFsStartOrFreeSpins;

    public Slot276StartFreeSpinsWorker(IFreeSpinStartController freeSpinStartController,
        IConditionProvider conditionProvider)
    {
        _freeSpinStartController = freeSpinStartController;
        _isFsStartOrFreeSpins = conditionProvider.GetCondition<ICondition>("IsFreeSpinsStartOrFreeSpins");
    }
    
    /// <summary>
    /// The controller's task is returned rather than awaited here, so the caller's await covers the
    /// popup, including any exception or cancellation it reports.
    /// </summary>
    public Task DoWorkAsync(CancellationToken token) =>
        !_isFsStartOrFreeSpins.IsSatisfied() ? Task.CompletedTask : _freeSpinStartController.ShowPopupAsync(token);
}
