/*
 * Worker that, in regular spin mode only, passes the current response's WinAmount to both the
 * total win and the balance of the coins controller. In any other mode it does nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Characters;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins; 

public class Slot276FreeSpinsStartCoinsUpdatingWorker : IWorker
{
    private readonly Slot276SlotCoinsController _coinsController;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly ICondition _isRegularSpinMode;

    public Slot276FreeSpinsStartCoinsUpdatingWorker(Slot276SlotCoinsController coinsController, IConditionProvider conditionProvider,
        IResponseProvider<SpinResponse> responseProvider)
    {
        _coinsController = coinsController;
        _responseProvider = responseProvider;
        _isRegularSpinMode = conditionProvider.GetCondition<ICondition>("IsRegularSpinMode");
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        if (_isRegularSpinMode.IsSatisfied())
        {
            // Both calls receive the same WinAmount, total win first and then balance; for
            // example, a WinAmount of 50 is passed as 50 to each. The task is already complete
            // when returned.
            _coinsController.UpdateTotalWin(_responseProvider.Current.WinAmount);
            _coinsController.UpdateBalance(_responseProvider.Current.WinAmount);
        }
        
        return Task.CompletedTask;
    }
}
