using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;
using Slots.Common.Slot;
using Slots.Common.Machines;

namespace TelmeRia.Shared.ExternalBonusGame
{
    /// <summary>
    /// Plays the external bonus game of the response that took the game state machine into its bonus
    /// state as a common bonus: SlotEvents.OnBonus with the start params StartBonusComponent gives
    /// (the round is the response's bonus number), waiting until its host releases the awaiter, then
    /// SlotEvents.BonusFinished. A bonus the host did not finish is cancelled on the server, as StartBonusComponent
    /// does; a restored bonus stays a bonus on the response while it is not completed there.
    /// </summary>
    public class ExternalBonusGameToCommonBonusAdapter<TResponse> : IWorker where TResponse : SpinResponse
    {
        private readonly ResponseHolder<TResponse> _responseHolder;
        private readonly IEventAggregator _eventAggregator;
        private readonly GameInfo _gameInfo;
        private readonly GameFeatureManager _betManager;
        private readonly IGameService _gameService;
        private readonly IGraphicsSlotParams _slotParams;
        private readonly bool _isRestored;

        public ExternalBonusGameToCommonBonusAdapter(ResponseHolder<TResponse> responseHolder, IEventAggregator eventAggregator,
            GameInfo gameInfo, GameFeatureManager betManager, IGameService gameService, IGraphicsSlotParams slotParams, bool isRestored)
        {
            _responseHolder = responseHolder;
            _eventAggregator = eventAggregator;
            _gameInfo = gameInfo;
            _betManager = betManager;
            _gameService = gameService;
            _slotParams = slotParams;
            _isRestored = isRestored;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            var response = _responseHolder.CurrentResponse;
            var startParams = new MinigameStartParams
            {
                IsRestored = _isRestored,
                ClearScreen = true,
                SubGameId = _gameInfo.gameSubTypeId,
                StartRound = response.BonusNumber,
                LinesCount = _betManager.LinesCount,
                Bet = _betManager.Feature,
                SceneVersion = _slotParams.SceneVersion,
                ShowFooter = _slotParams.ShowFooterInMiniGame
            };

            var completed = await StartBonusComponent.PlayMinigameAsync(_eventAggregator, _gameService, _gameInfo.gameSubTypeId,
                startParams, token);
            if (_isRestored)
            {
                response.IsBonus = !completed;
            }

            _eventAggregator.SendMessage(new SlotEvents.BonusFinished { BonusId = startParams.StartRound });
        }
    }
}
