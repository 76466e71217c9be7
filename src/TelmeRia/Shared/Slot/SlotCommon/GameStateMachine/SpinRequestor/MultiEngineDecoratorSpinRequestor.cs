/*
 * Wraps another spin requestor and, after a non-null response, splits that response across several
 * reel engines. For each engine it records whether the engine is active and applies that flag. It
 * then stores either the view reels and win lines the engine's reel mapping extracts, or a
 * generated placeholder grid and no lines. ReelEngines, Params and ReelMappings are indexed in
 * parallel.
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

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor
{
    public class MultiEngineDecoratorSpinRequestor : ISpinRequestor<SpinResponse>
    {
        private readonly ISpinRequestor<SpinResponse> _spinRequestor;

        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly IMultiEngineReelMapping _reelMapping;
        private readonly IMultiReelEngine _reelEngines;
        private readonly IMultiEngineSlotParams _slotParams;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        /// <summary>
        /// The index of an engine that is never marked active but still receives extracted reels
        /// and lines. The default -1 matches no engine.
        /// </summary>
        private readonly int _animEngineIndex;

        public MultiEngineDecoratorSpinRequestor(ISpinRequestor<SpinResponse> spinRequestor,
            IMultiEngineResponseHolder responseHolder, IMultiEngineReelMapping reelMapping, IMultiReelEngine reelEngines,
            IMultiEngineSlotParams slotParams, IResponseProvider<SpinResponse> responseProvider, int animEngineIndex = -1)
        {
            _spinRequestor = spinRequestor;
            _responseHolder = responseHolder;
            _reelMapping = reelMapping;
            _reelEngines = reelEngines;
            _slotParams = slotParams;
            _responseProvider = responseProvider;
            _animEngineIndex = animEngineIndex;
        }

        public async Task<SpinResponse> DoRequest()
        {
            SpinResponse response;
            response = await _spinRequestor.DoRequest();

            if (response != null)
            {
                UpdateOnResponseReceived(response);
            }
            return response;
        }

        protected virtual void UpdateOnResponseReceived(SpinResponse response)
        {
            _responseHolder.Clear();

            // ReelEngines drives the loop, so _slotParams.Params and ReelMappings need at least as
            // many entries.
            for (int i = 0; i < _reelEngines.ReelEngines.Count; i++)
            {
                ReelEngine reelEngine = _reelEngines.ReelEngines[i];
                IGraphicsSlotParams slotParams = _slotParams.Params[i];

                bool isActive = IsEngineActive(i, response.ViewReels, response, _responseProvider.Current);
                _responseHolder.IsActiveEngines[i] = isActive;

                reelEngine.Active = isActive;

                // Example: three engines, _animEngineIndex 2, and every mapping reports active.
                // IsActiveEngines becomes true, true, false, yet all three engines get extracted
                // reels and lines.
                if (isActive || i == _animEngineIndex)
                {
                    _responseHolder.SubViewReels[i] = ExtractSubViewReels(i, response.ViewReels);
                    _responseHolder.SubWinLines[i] = ExtractSubWinLines(i, response.WinLines);
                }
                else
                {
                    // An inactive engine gets a grid built by Generate from its own ReelCount and
                    // LineCount with the value -1, plus an empty line list.
                    _responseHolder.SubViewReels[i] = ViewReelsExtensions.Generate(slotParams.ReelCount, slotParams.LineCount, -1);
                    _responseHolder.SubWinLines[i] = new List<Line>(0);
                }
            }
        }

        protected virtual bool IsEngineActive(int index, List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            // An engine is active only if its mapping says so and its index is not
            // _animEngineIndex. The mapping decides from this response and the provider's current
            // response, which is passed as previous.
            return _reelMapping.ReelMappings[index].IsActive(viewReels, current, previous) && index != _animEngineIndex;
        }

        protected List<List<int>> ExtractSubViewReels(int index, List<List<int>> viewReels)
            => _reelMapping.ReelMappings[index].ExtractSubViewReels(viewReels);

        protected List<Line> ExtractSubWinLines(int index, List<Line> winLines)
            => _reelMapping.ReelMappings[index].ExtractSubWinLines(winLines);
    }
}
