/*
 * Builds a free-spin win-line action from the spin response current at call time, reporting the
 * FreeSpin key. Unlike Slot256FreeSpinLineActionProvider, it creates a FreeSpinLineAction and
 * passes no view reels, only the win lines, line model, renderer, free-spin config and win sound.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot256.WinLines
{
    public class Slot260FreeSpinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ILineModelProvider _lineModelProvider;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IGameConfig _gameConfig;
        private readonly IReelSoundModel _soundModel;

        /// <summary>
        /// Same FreeSpin key as Slot256FreeSpinLineActionProvider in this namespace.
        /// </summary>
        public WinLineActionType ActionType => WinLineActionType.FreeSpin;

        public Slot260FreeSpinLineActionProvider(
            IReelEngine reelEngine,
            IResponseProvider<SpinResponse> responseProvider,
            ILineModelProvider lineModelProvider,
            IReelsLinesObject lineRenderer,
            IGameConfig gameConfig,
            IReelSoundModel soundModel)
        {
            _reelEngine = reelEngine;
            _responseProvider = responseProvider;
            _lineModelProvider = lineModelProvider;
            _lineRenderer = lineRenderer;
            _gameConfig = gameConfig;
            _soundModel = soundModel;
        }

        public Monosyne.Actions.Interval.AbstractIntervalAction GetAction()
        {
            // Fetched per call, so each action reflects the latest response rather than one held
            // from construction.
            var response = _responseProvider.Current;
            return new FreeSpinLineAction(
                _reelEngine,
                response.WinLines,
                _lineModelProvider.LineModel,
                _lineRenderer,
                _gameConfig.FreeSpinConfig,
                _soundModel.GetWinSound());
        }
    }
}
