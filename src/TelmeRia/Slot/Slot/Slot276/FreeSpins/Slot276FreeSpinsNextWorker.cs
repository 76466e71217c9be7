/*
 * Worker that flags the current response as a scatter at the point where free spins are starting
 * but not yet running.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins;

public class Slot276FreeSpinsNextWorker : IWorker
{
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly ICondition _isFreeSpinsStart;
    private readonly ICondition _isFreeSpinsNow;

    public Slot276FreeSpinsNextWorker(IResponseProvider<SpinResponse> responseProvider,
        IConditionProvider conditionProvider)
    {
        _responseProvider = responseProvider;
        _isFreeSpinsStart = conditionProvider.GetCondition<ICondition>("IsFreeSpinsStart");
        _isFreeSpinsNow = conditionProvider.GetCondition<ICondition>("IsFreeSpinsNow");
    }
    
    public Task DoWorkAsync(CancellationToken token)
    {
        // The inverted start check is a double negation, so the branch needs IsFreeSpinsNow false
        // and IsFreeSpinsStart true. In every other combination IsScatter is left unchanged.
        if (!_isFreeSpinsNow.IsSatisfied() && !_isFreeSpinsStart.GetInverted().IsSatisfied())
            _responseProvider.Current.IsScatter = true;

        return Task.CompletedTask;
    }
}
