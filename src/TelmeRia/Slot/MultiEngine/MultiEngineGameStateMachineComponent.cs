/*
 * Cuts each spin response into one part per reel engine for the components that show those
 * engines. Initialize must run before any spin, because it caches the environment's response
 * holder, engines and mappings and builds the empty grids. DoRequest sends the spin and, for a
 * non-null response, UpdateOnResponseReceived asks each engine's mapping whether the engine is
 * active. It then sets that engine's Active flag and fills its entries in the shared response
 * holder.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Slots.Common.Network.ApiRequests;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The game state machine component of a multi-engine slot: each spin's response is cut into the
    /// engines' parts. An engine is active when its mapping says so (the animation engine never is, but
    /// still gets its part); an inactive engine gets an empty grid of its size and no win lines.
    /// </summary>
    class MultiEngineGameStateMachineComponent : NewGameStateMachineComponent
    {
        protected readonly int _animEngineIndex;
        protected MultiEngineResponseHolder _responseHolder;
        protected MultiReelEngines _multiReelEngines;
        protected ReadOnlyCollection<MultiEngineReelMapping> _reelMappings;
        /// <summary>
        /// Built once in Initialize; the same list is handed to the holder for an inactive engine
        /// on every spin, so changing it in place changes it for later spins too.
        /// </summary>
        protected List<List<int>>[] _emptyReels;

        /// <summary>
        /// The default of -1 matches no engine, so no engine is the animation engine.
        /// </summary>
        public MultiEngineGameStateMachineComponent(int animEngineIndex = -1)
        {
            _animEngineIndex = animEngineIndex;
        }

        public override void Initialize()
        {
            base.Initialize();
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            _responseHolder = environment.MultiResponseHolder;
            _multiReelEngines = environment.MultiReelEngines;
            _reelMappings = environment.ReelMappings;
            // Params[i] must describe engine i, because UpdateOnResponseReceived looks up these
            // grids by engine index.
            _emptyReels = environment.MultiSlotParams.Params.Select(p => ViewReelsExtensions.Generate(p.ReelCount, p.LineCount, -1)).ToArray();
        }

        public override async Task<SpinResponse> DoRequest()
        {
            var response = await MachineEnvironment.SpinFacade.SpinAsync(_gameFeatureManager, _gameInfo.gameSubTypeId, _cheatArea, null, _cancellationTokenSource.Token);
            // Reset right after the request, so a cheat set in the cheat area applies to one spin
            // only.
            _cheatArea.LastCheat = ApiRequest.Cheat.None;

            // On a null response the holder and the engines' Active flags keep what the last spin
            // set.
            if (response != null)
            {
                UpdateOnResponseReceived(response);
            }
            return response;
        }

        protected virtual void UpdateOnResponseReceived(SpinResponse response)
        {
            _responseHolder.Clear();
            for (var i = 0; i < _multiReelEngines.ReelEngines.Count; i++)
            {
                // The detector sees the new response as current and the stop state's current
                // response as the previous one.
                var isActive = IsEngineActive(i, response.ViewReels, response, _gameStateMachine.Stop.CurrentResponse);
                _responseHolder.IsActiveEngines[i] = isActive;
                _multiReelEngines.ReelEngines[i].Active = isActive;

                // Example: with animEngineIndex 2 and three engines, engine 2 gets its reels and
                // lines cut out even though IsEngineActive returned false for it.
                if (isActive || i == _animEngineIndex)
                {
                    _responseHolder.SubViewReels[i] = ExtractSubViewReels(i, response.ViewReels);
                    _responseHolder.SubWinLines[i] = ExtractSubWinLines(i, response.WinLines);
                }
                else
                {
                    _responseHolder.SubViewReels[i] = _emptyReels[i];
                    _responseHolder.SubWinLines[i] = new List<Line>(0);
                }
            }
        }

        protected virtual bool IsEngineActive(int index, List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            // The mapping's detector is still asked for the animation engine; the index check only
            // overrides its answer.
            return _reelMappings[index].IsActive(viewReels, current, previous) && index != _animEngineIndex;
        }

        protected List<List<int>> ExtractSubViewReels(int index, List<List<int>> viewReels)
            => _reelMappings[index].ExtractSubViewReels(viewReels);

        protected List<Line> ExtractSubWinLines(int index, List<Line> winLines)
            => _reelMappings[index].ExtractSubWinLines(winLines);
    }
}
