/*
 * Credits the current spin response's CollapsingWinAmount to the game session's coins as one
 * synchronous worker step.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using System.Threading;
    using System.Threading.Tasks;
    using Shared.Slot.WorkersInfra.Workers;
    using TelmeRia.Core.ReelNetAPI;
    using Slots.Common;

    public class Slot278BalanceUpdateWorker : IWorker
    {
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly IGameSession _gameSession;

        public Slot278BalanceUpdateWorker(IResponseProvider<SpinResponse> response, IGameSession gameSession)
        {
            _response = response;
            _gameSession = gameSession;
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            // The provider's current response is read at run time, so it must be set before this
            // worker runs.
            _gameSession.AddToCoinsFromSlot(_response.Current.CollapsingWinAmount);
            return Task.CompletedTask;
        }
    }
}
