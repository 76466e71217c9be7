/*
 * Sends respin requests through a SpinFacade and finds which reel positions changed between two
 * spin views. The constructor stores the request dependencies and the cancellation source.
 * Initialize must be called before DoRespinRequest, because Initialize creates the facade from the
 * feature manager and the optional response wrapper.
 */
namespace TelmeRia.Slot.Slot.Slot83 {
  using System;
  using System.Collections.Generic;
  using System.Threading.Tasks;
  using TelmeRia.Core.ReelNetAPI;
  using TelmeRia.Shared.Managers;
  using TelmeRia.Slot.ReplaceWithCommonClasses;
  using TelmeRia.Slot.SlotCommon;
  using Slots.Common.Machines;
  using Slots.Common.Slot;

  class Slot83RespinRequestor {
    private GameFeatureManager _gameFeatureManager;
    private SpinFacade _spinFacade;
    private readonly SlotFeatures _pluginFeatures;
    private readonly ISlotRequestFacade _slotRequestFacade;
    private readonly IGameService _gameService;
    private readonly GameInfo _gameInfo;
    private readonly ResponseConverter _responseConverter;
    private readonly System.Threading.CancellationTokenSource _cancellationTokenSource;

    public Slot83RespinRequestor(SlotFeatures pluginFeatures, ISlotRequestFacade requestFacade, IGameService gameService, GameInfo gameInfo, ResponseConverter responseConverter, System.Threading.CancellationTokenSource cancellationTokenSource) {
      _pluginFeatures = pluginFeatures;
      this._slotRequestFacade = requestFacade;
      this._gameService = gameService;
      _gameInfo = gameInfo;
      _responseConverter = responseConverter;
      _cancellationTokenSource = cancellationTokenSource;
    }

    public void Initialize(GameFeatureManager gameFeatureManager, ResponseWrapper responseWrapper = null) {
      _gameFeatureManager = gameFeatureManager;
      _spinFacade = new SpinFacade(_slotRequestFacade, _gameService, _responseConverter, responseWrapper);
    }

    public async Task<SpinResponse> DoRespinRequest() {
      try {
        // A cancelled token returns null instead of an exception, so callers have to check for
        // null.
        return await _spinFacade.SpinAsync(_gameFeatureManager, _gameInfo.gameSubTypeId, multiplierData: null, _cancellationTokenSource.Token);
      }
      catch (OperationCanceledException) {
        return null;
      }
    }

    /// <summary>
    /// Returns the reel index, position and new icon for each cell whose icon changed, skipping
    /// cells that now show icon 15 or icon 1. Example: a previous reel 0 of [4,7,2] and a current
    /// one of [4,9,15] give only (0,1,9). previousViewReels must be at least as large as
    /// currentViewReels on every reel, or the indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public List<Tuple<int, int, int>> GetCloningPotitions(List<List<int>> currentViewReels, List<List<int>> previousViewReels) {
      var cloned = new List<Tuple<int, int, int>>();
      for (var reelIndex = 0; reelIndex < currentViewReels.Count; reelIndex++) {
        for (var position = 0; position < currentViewReels[reelIndex].Count; position++) {
          var currentIcon = currentViewReels[reelIndex][position];
          var previousIcon = previousViewReels[reelIndex][position];
          if (currentIcon != previousIcon && currentIcon != 15 && currentIcon != 1) {
            cloned.Add(new Tuple<int, int, int>(reelIndex, position, currentIcon));
          }
        }
      }

      return cloned;
    }
  }
}
