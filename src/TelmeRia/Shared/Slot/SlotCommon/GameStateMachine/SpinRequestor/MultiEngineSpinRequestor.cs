/*
 * Performs the spin request itself, then splits the response across several reel engines. The
 * split is the same one MultiEngineDecoratorSpinRequestor applies to a wrapped requestor's result.
 * The request uses the current bet manager, machine id, cheat area, multiplier data and stage
 * token, and the cheat is cleared afterwards. For each engine, the response holder gets an active
 * flag and either mapped sub-reels and win lines or a placeholder grid and no lines. The
 * ReelEngine's Active property is set to match the flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor
{
    public class MultiEngineSpinRequestor : ISpinRequestor<SpinResponse>
    {
        private readonly ISpinFacadeProvider _spinFacadeProvider;
        private readonly ICheatAreaProvider _cheatAreaProvider;
        private readonly IMultiplierDataProvider _multiplierDataProvider;
        private readonly Managers.IBetManagerProvider _betManagerProvider;
        private readonly IStageHolder _stageHolder;
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly IMultiEngineReelMapping _reelMapping;
        private readonly IMultiReelEngine _reelEngines;
        private readonly IMultiEngineSlotParams _slotParams;
        /// <summary>
        /// Protected so subclasses can read the response it currently holds. That response is
        /// passed as the previous one when deciding whether an engine is active.
        /// </summary>
        protected readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly int _machineId;
        private readonly int _animEngineIndex;

        public MultiEngineSpinRequestor(ISpinFacadeProvider spinFacadeProvider, ICheatAreaProvider cheatAreaProvider, IMultiplierDataProvider multiplierDataProvider, Managers.IBetManagerProvider betManagerProvider, IStageHolder stageHolder,
            IMultiEngineResponseHolder responseHolder, IMultiEngineReelMapping reelMapping, IMultiReelEngine reelEngines, IMultiEngineSlotParams slotParams, IResponseProvider<SpinResponse> responseProvider,
            int machineId, int animEngineIndex = -1)
        {
            _spinFacadeProvider = spinFacadeProvider;
            _cheatAreaProvider = cheatAreaProvider;
            _multiplierDataProvider = multiplierDataProvider;
            _betManagerProvider = betManagerProvider;
            _stageHolder = stageHolder;
            _responseHolder = responseHolder;
            _reelMapping = reelMapping;
            _reelEngines = reelEngines;
            _slotParams = slotParams;
            _responseProvider = responseProvider;
            _machineId = machineId;
            _animEngineIndex = animEngineIndex;
        }

        public async Task<SpinResponse> DoRequest()
        {
            SpinResponse response;
            response = await _spinFacadeProvider.SpinFacade.SpinAsync(_betManagerProvider.BetManager, _machineId, _cheatAreaProvider.CheatArea, _multiplierDataProvider.GetMultiplier(), _stageHolder.CurrentStage.StageCancellationToken);
            // Clearing the cheat after the await returns means it is sent with one request. If
            // SpinAsync throws, this line is skipped.
            _cheatAreaProvider.CheatArea.LastCheat = ApiRequest.Cheat.None;

            if (response != null)
            {
                UpdateOnResponseReceived(response);
            }
            return response;
        }

        protected virtual void UpdateOnResponseReceived(SpinResponse response)
        {
            _responseHolder.Clear();

            // ReelEngines drives the loop, so _slotParams.Params and ReelMappings must have at
            // least as many entries, or indexing throws.
            for (int i = 0; i < _reelEngines.ReelEngines.Count; i++)
            {
                ReelEngine reelEngine = _reelEngines.ReelEngines[i];
                IGraphicsSlotParams slotParams = _slotParams.Params[i];

                bool isActive = IsEngineActive(i, response.ViewReels, response, _responseProvider.Current);
                _responseHolder.IsActiveEngines[i] = isActive;

                reelEngine.Active = isActive;

                // The animation engine is never active but still gets real sub-reels and win
                // lines. With the default -1, this branch depends only on isActive.
                if (isActive || i == _animEngineIndex)
                {
                    _responseHolder.SubViewReels[i] = ExtractSubViewReels(i, response.ViewReels);
                    _responseHolder.SubWinLines[i] = ExtractSubWinLines(i, response.WinLines);
                }
                else
                {
                    // The placeholder for an inactive engine is sized from its own slot params and
                    // filled by Generate with -1. It is paired with an empty win-line list.
                    _responseHolder.SubViewReels[i] = ViewReelsExtensions.Generate(slotParams.ReelCount, slotParams.LineCount, -1);
                    _responseHolder.SubWinLines[i] = new List<Line>(0);
                }
            }
        }

        protected virtual bool IsEngineActive(int index, List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            // Example: with _animEngineIndex 1, the result for engine 1 is still false even when
            // its mapping reports it active. With -1, every result comes from the mapping alone.
            return _reelMapping.ReelMappings[index].IsActive(viewReels, current, previous) && index != _animEngineIndex;
        }

        protected List<List<int>> ExtractSubViewReels(int index, List<List<int>> viewReels)
            => _reelMapping.ReelMappings[index].ExtractSubViewReels(viewReels);

        protected List<Line> ExtractSubWinLines(int index, List<Line> winLines)
            => _reelMapping.ReelMappings[index].ExtractSubWinLines(winLines);
    }
}
