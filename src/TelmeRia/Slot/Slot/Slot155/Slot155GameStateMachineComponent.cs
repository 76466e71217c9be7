/*
 * Performs the spin request for a four-engine respin game and splits the result across the reel
 * engines. The request is retried while it fails, and the one-shot cheat is cleared after use. The
 * response is converted and parsed before per-engine data is built. Active engines get their slice
 * of the view reels and win lines, while inactive ones get a stored empty reel set and no lines.
 * Cancellation returns null instead of a response.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155GameStateMachineComponent : RespinMultiEngineGameStateMachineComponent
    {
        private const int EnginesCount = 4;

        public Slot155GameStateMachineComponent() : base(EnginesCount)
        {
        }

        public override async Task<SpinResponse> DoRequest()
        {
            try
            {
                var response = await _requestFacade.CallAndRepeatWhileFails(() => _gameService.SpinAsync<SpinGameResponse>(_gameFeatureManager.LinesCount, _gameFeatureManager.BetId,
                        _gameInfo.gameSubTypeId,
                        new MultiplierData
                        {
                            betMultiplierId = _gameFeatureManager.BetMultiplierId,
                            betMultiplierValue = _gameFeatureManager.FeatureValue
                        }, _cheatArea.LastCheat),
                    _cancellationTokenSource.Token);
                // The cheat is sent with one spin only.
                _cheatArea.LastCheat = ApiRequest.Cheat.None;
                var spinResponse = _respConverter.Convert<SpinGameResponse, SpinResponse>(response);
                _responseWrapper.ParseResponse(response, spinResponse);
                // The holder is cleared before per-engine data is filled in for this spin.
                _responseHolder.Clear();
                for (int i = 0; i < _multiReelEngines.ReelEngines.Count; i++)
                {
                    // Whether an engine is active depends on the new view reels and on the
                    // response held by the Stop state.
                    bool active = IsEngineActive(i, spinResponse.ViewReels, spinResponse, _gameStateMachine.Stop.CurrentResponse);
                    _responseHolder.IsActiveEngines[i] = active;
                    if (active)
                    {
                        _multiReelEngines.ReelEngines[i].Active = true;
                        _responseHolder.SubViewReels[i] = ExtractSubViewReels(i, spinResponse.ViewReels);
                        _responseHolder.SubWinLines[i] = ExtractSubWinLines(i, spinResponse.WinLines);
                    }
                    else
                    {
                        _multiReelEngines.ReelEngines[i].Active = false;
                        _responseHolder.SubViewReels[i] = _emptyReels[i];
                        _responseHolder.SubWinLines[i] = new List<Line>(0);
                    }
                }
                return spinResponse;
            }
            catch (System.OperationCanceledException)
            {
                return null;
            }
        }
    }
}
