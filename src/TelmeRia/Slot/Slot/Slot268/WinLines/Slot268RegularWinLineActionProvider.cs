/*
 * Win line action provider keyed to the FreeSpin action type. Each GetAction call reads the
 * current spin response. It builds a FreeSpinLineAction from that response's win lines, the line
 * model, the line renderer, the free-spin part of the game config and the reel win sound.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot268.WinLines
{
    public class Slot268RegularWinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ILineModelProvider _lineModelProvider;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IGameConfig _gameConfig;
        private readonly IReelSoundModel _soundModel;

        /// <summary>
        /// This keys the provider as the one for WinLineActionType.FreeSpin.
        /// </summary>
        public WinLineActionType ActionType => WinLineActionType.FreeSpin;

        public Slot268RegularWinLineActionProvider(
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

        public AbstractIntervalAction GetAction()
        {
            // The response is read at call time, so GetAction should be called only after the
            // response for the spin being shown is in place.
            var spinResponse = _responseProvider.Current;

            // The line model and the win sound are also fetched on each call, so the action uses
            // the values current at that moment.
            return new FreeSpinLineAction(_reelEngine,
                spinResponse.WinLines,
                _lineModelProvider.LineModel,
                _lineRenderer,
                _gameConfig.FreeSpinConfig,
                _soundModel.GetWinSound()
            );
        }
    }
}
