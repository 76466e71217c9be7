/*
 * Builds the action shown for a spin with no win line. It combines the current spin's view reels
 * and win lines with the line model, the line renderer, the regular spin config, and the win and
 * start-spin sounds. The constructor stores the dependencies in readonly fields and does nothing
 * else. Each GetAction call then reads them and creates a new action.
 */
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Actions.NoWinLines;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions.Interval;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot290.WinLineAction
{
    /// <summary>
    /// Provides the no-win-line action, played with scatter icon highlighting and the "repeated"
    /// animation.
    /// </summary>
    public class Slot290ScatterWinLineActionProvider: ISlotActionProvider<WinLineActionType>
    {
        /// <summary>
        /// Always NoWinLine; this is the one win-line action type this provider supplies.
        /// </summary>
        public WinLineActionType ActionType
        {
            get
            {
                return WinLineActionType.NoWinLine;
            }
        }

        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IGameConfig _gameConfig;
        private readonly ILineModelProvider _lineModelProvider;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IReelSoundModel _soundModel;
        private readonly IGraphicsSlotParams _slotParams;

        /// <summary>
        /// Stores each dependency exactly as given, with no null checks, so a missing one surfaces
        /// only when GetAction touches it.
        /// </summary>
        public Slot290ScatterWinLineActionProvider(IReelEngine reelEngine, 
            IResponseProvider<SpinResponse> responseProvider, IGameConfig gameConfig, 
            ILineModelProvider lineModelProvider, IReelsLinesObject lineRenderer, IReelSoundModel soundModel, IGraphicsSlotParams slotParams)
        {
            _reelEngine = reelEngine;
            _responseProvider = responseProvider;
            _gameConfig = gameConfig;
            _lineModelProvider = lineModelProvider;
            _lineRenderer = lineRenderer;
            _soundModel = soundModel;
            _slotParams = slotParams;
        }

        public AbstractIntervalAction GetAction()
        {
            // Reads the current spin response at call time, so GetAction must only run after a
            // response exists.
            var response = _responseProvider.Current;

            // The scatter icon descriptors are converted to their plain icon indices. The sounds
            // are fetched from the sound model on every call, not cached.
            return new ScatterNoWinLineAction(_reelEngine, response.ViewReels, response.WinLines, _lineModelProvider.LineModel, _lineRenderer, _gameConfig.RegularSpinConfig, "repeated", _soundModel.GetWinSound(), _soundModel.GetStartSpinSound(),
                _slotParams.ScatterIcons.ToConvertedList(icon => icon.IconIndex));
        }
    }
}
