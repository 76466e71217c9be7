/*
 * Builds the win-line presentation for a multi-engine slot: a sequence that first sends the win
 * message, then runs line animations on every reel engine side by side. The three injected
 * multi-engine objects give per-engine collections, all read by the same engine index, so their
 * entries must line up with the order of the reel engines.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot243.Lines;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot264
{
    public class Slot264WinLinesActionProvider : Slot245WinLinesActionProvider
    {
        /// <summary>
        /// Its SubWinLines entry at an engine's index is the set of win lines animated on that
        /// engine.
        /// </summary>
        private readonly IMultiEngineResponseHolder _responseHolder;
        /// <summary>
        /// Only MultiLineModels is read here, and it is indexed by engine.
        /// </summary>
        private readonly IMultiEngineSlotParams _multiSlotParams;
        /// <summary>
        /// MultiLinesRenderObjects gives each engine its own line renderer, at the same index as
        /// that engine.
        /// </summary>
        private readonly IMultiEngineReelsLinesObject _multiEngineReelsLinesObject;

        public Slot264WinLinesActionProvider(
            IResponseProvider<SpinResponse> responseProvider,
            IMultiReelEngine reelEngine,
            ILineModelProvider lineModelProvider,
            IReelsLinesObject lineRenderer,
            IMultiGameConfig gameConfig,
            IReelSoundModel soundModel,
            IEventAggregator eventAggregator,
            int regularEngineIndex,
            IMultiEngineResponseHolder responseHolder,
            IMultiEngineSlotParams slotParams,
            IMultiEngineReelsLinesObject multiEngineReelsLinesObject
            ) : base(responseProvider, reelEngine, lineModelProvider, lineRenderer, gameConfig, soundModel, eventAggregator, regularEngineIndex)
        {
            _responseHolder = responseHolder;
            _multiSlotParams = slotParams;
            _multiEngineReelsLinesObject = multiEngineReelsLinesObject;
        }

        /// <summary>
        /// Sends the win message first, then plays line animations on all engines at once. Each
        /// engine uses its own sub win lines, line model, renderer and free spin config, selected
        /// by engine index.
        /// </summary>
        public override AbstractIntervalAction GetAction()
        {
            // The lambda reads five collections with one index, so every collection needs an entry
            // at each index the factory passes; a shorter one breaks when that engine's action is
            // built.
            return new SequenceInterval(
                GetSendWinMessageAction(),
                MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngine.ReelEngines, i => new AutoSpinLineAction(_reelEngine.ReelEngines[i], _responseHolder.SubWinLines[i], _multiSlotParams.MultiLineModels[i], _multiEngineReelsLinesObject.MultiLinesRenderObjects[i], _gameConfig.GameConfigs[i].FreeSpinConfig, _soundModel.GetWinSound()))
            );
        }
    }
}
