/*
 * Worker step that plays the scatter animation when the current spin retriggers free spins, and
 * otherwise finishes at once. The retrigger test is a named condition bound to the spin response
 * provider, so each run judges the response that is current at that moment.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic.Retrigger
{
    public class Slot288FreeSpinsRetriggerWorker : IWorker
    {
        private readonly Slot288FreeSpinsScatterController _freeSpinsScatterController;
        private readonly ICondition _isFreeSpinsReTrigger;

        public Slot288FreeSpinsRetriggerWorker(IConditionProvider conditionProvider, IResponseProvider<SpinResponse> responseProvider, Slot288FreeSpinsScatterController freeSpinsScatterController)
        {
            _freeSpinsScatterController = freeSpinsScatterController;
            // The condition is resolved by name once, in the constructor, so a missing
            // "IsFreeSpinsReTrigger" fails when the worker is built, not when it runs.
            _isFreeSpinsReTrigger =
                conditionProvider.GetCondition<ResponseFuncCondition<SpinResponse>>("IsFreeSpinsReTrigger")
                    .WrapWithProvider(responseProvider);
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            if (_isFreeSpinsReTrigger.IsSatisfied())
            {
                // The scatter controller also replaces the scatter icons on the reels, so this
                // step changes reel contents as well as playing animation.
                await _freeSpinsScatterController.ScatterAnimationProcessAsync(token);
            }
        }
    }
}
