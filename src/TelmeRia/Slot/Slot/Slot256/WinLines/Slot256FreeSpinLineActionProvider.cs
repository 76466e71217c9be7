/*
 * Builds the free-spin win-line action from the spin response current at call time. GetAction
 * passes the response's view reels and win lines, the line model, the line renderer, the free-spin
 * config and the win sound into a FreeSpinNoWinLineAction; ActionType reports the FreeSpin key.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.NoWinLines;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot256.WinLines
{
    public class Slot256FreeSpinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ILineModelProvider _lineModelProvider;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IGameConfig _gameConfig;
        private readonly IReelSoundModel _soundModel;

        /// <summary>
        /// Slot260FreeSpinLineActionProvider in the same namespace reports the same FreeSpin key.
        /// </summary>
        public WinLineActionType ActionType => WinLineActionType.FreeSpin;

        public Slot256FreeSpinLineActionProvider(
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
            // Read on each call, not in the constructor, so the action uses the latest response
            // rather than one from construction time.
            var response = _responseProvider.Current;
            return new FreeSpinNoWinLineAction(
                _reelEngine,
                response.ViewReels,
                response.WinLines,
                _lineModelProvider.LineModel,
                _lineRenderer,
                _gameConfig.FreeSpinConfig,
                _soundModel.GetWinSound());
        }
    }
}
