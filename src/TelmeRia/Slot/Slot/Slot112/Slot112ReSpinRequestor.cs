using System;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Machines;
using Slots.Common.Slot;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot112
{
    /// <summary>
    /// Sends Slot112's silent re-spin request at the current bet, as Slot83RespinRequestor sends its re-spin;
    /// the answer is kept by the response wrapper. A cancelled request gives null.
    /// </summary>
    internal class Slot112ReSpinRequestor
    {
        private readonly ISlotRequestFacade _slotRequestFacade;
        private readonly IGameService _gameService;
        private readonly GameInfo _gameInfo;
        private readonly ResponseConverter _responseConverter;
        private readonly CancellationTokenSource _cancellationTokenSource;
        private GameFeatureManager _gameFeatureManager;
        private SpinFacade _spinFacade;

        public Slot112ReSpinRequestor(SlotFeatures pluginFeatures, ISlotRequestFacade requestFacade, IGameService gameService, GameInfo gameInfo,
            ResponseConverter responseConverter, CancellationTokenSource cancellationTokenSource)
        {
            _slotRequestFacade = requestFacade;
            _gameService = gameService;
            _gameInfo = gameInfo;
            _responseConverter = responseConverter;
            _cancellationTokenSource = cancellationTokenSource;
        }

        public void Initialize(GameFeatureManager gameFeatureManager, ResponseWrapper responseWrapper)
        {
            _gameFeatureManager = gameFeatureManager;
            _spinFacade = new SpinFacade(_slotRequestFacade, _gameService, _responseConverter, responseWrapper);
        }

        public async Task<SpinResponse> DoRespinRequest()
        {
            try
            {
                return await _spinFacade.SpinAsync(_gameFeatureManager, _gameInfo.gameSubTypeId, multiplierData: null, _cancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }
    }
}
