/*
 * Runs random-wild placement as a worker step, but only on spins that satisfy the
 * ReplaceFreeSpinsWilds condition. The free-spins response modifier checks the same condition
 * before moving wilds into a DYNAMIC_ICON feature.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic.RandomWild;

public class Slot279RandomWildPlacementWorker : IWorker
{
    private readonly Slot279RandomWildController _randomWildController;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly ICondition _isAnyFsState;

    public Slot279RandomWildPlacementWorker(Slot279RandomWildController randomWildController,
        IConditionProvider conditionProvider,
        IResponseProvider<SpinResponse> responseProvider)
    {
        _randomWildController = randomWildController;
        _responseProvider = responseProvider;
        // Wrapping with the response provider lets IsSatisfied be called here without passing
        // responses in.
        _isAnyFsState = conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("ReplaceFreeSpinsWilds")
            .WrapWithProvider(responseProvider);
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        if (!_isAnyFsState.IsSatisfied())
            return Task.CompletedTask;
        return _randomWildController.PlaceWildsAsync(token);
    }
}
