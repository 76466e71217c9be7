/*
 * Supplies the win-line action used during auto-spin. Each GetAction call builds a new
 * AutoSpinLineAction from the current response's win lines, the line model, the line renderer, the
 * free-spin config and the win sound.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot261.Animations
{
    public class Slot261AutoSpinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ILineModelProvider _lineModelProvider;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IGameConfig _gameConfig;
        private readonly IReelSoundModel _soundModel;
        
        /// <summary>
        /// The action type is the key that distinguishes this provider from the other
        /// ISlotActionProvider&lt;WinLineActionType&gt; implementations, such as the regular one.
        /// </summary>
        public WinLineActionType ActionType => WinLineActionType.AutoSpin;

        public Slot261AutoSpinLineActionProvider(IReelEngine reelEngine, IResponseProvider<SpinResponse> responseProvider,
            ILineModelProvider lineModelProvider, IReelsLinesObject lineRenderer, IGameConfig gameConfig,
            IReelSoundModel soundModel)
        {
            _reelEngine = reelEngine;
            _responseProvider = responseProvider;
            _lineModelProvider = lineModelProvider;
            _lineRenderer = lineRenderer;
            _gameConfig = gameConfig;
            _soundModel = soundModel;
        }


        /// <summary>
        /// The response and line model are read on each call, not in the constructor, so every
        /// action reflects the latest spin. The timing values come from FreeSpinConfig, not
        /// RegularSpinConfig.
        /// </summary>
        public AbstractIntervalAction GetAction()
        {
            return new AutoSpinLineAction(_reelEngine, _responseProvider.Current.WinLines,
                _lineModelProvider.LineModel, _lineRenderer, _gameConfig.FreeSpinConfig,
                _soundModel.GetWinSound());
        }
    }
}
