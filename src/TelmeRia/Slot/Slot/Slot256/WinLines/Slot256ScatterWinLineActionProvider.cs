/*
 * Builds the win-line action for a scatter result from the spin response current at call time. It
 * passes the view reels, win lines, line model and renderer, the regular-spin config, the
 * "repeated" string, both the win sound and the start-spin sound, and the scatter icon indices to
 * a ScatterNoWinLineAction.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.NoWinLines;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot256.WinLines
{
    public class Slot256ScatterWinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IGameConfig _gameConfig;
        private readonly ILineModelProvider _lineModelProvider;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IReelSoundModel _soundModel;
        private readonly IGraphicsSlotParams _slotParams;

        public WinLineActionType ActionType => WinLineActionType.Scatter;

        public Slot256ScatterWinLineActionProvider(
            IReelEngine reelEngine,
            IResponseProvider<SpinResponse> responseProvider,
            IGameConfig gameConfig,
            ILineModelProvider lineModelProvider,
            IReelsLinesObject lineRenderer,
            IReelSoundModel soundModel,
            IGraphicsSlotParams slotParams)
        {
            _reelEngine = reelEngine;
            _responseProvider = responseProvider;
            _gameConfig = gameConfig;
            _lineModelProvider = lineModelProvider;
            _lineRenderer = lineRenderer;
            _soundModel = soundModel;
            _slotParams = slotParams;
        }

        public Monosyne.Actions.Interval.AbstractIntervalAction GetAction()
        {
            var response = _responseProvider.Current;

            return new ScatterNoWinLineAction(
                _reelEngine,
                response.ViewReels,
                response.WinLines,
                _lineModelProvider.LineModel,
                _lineRenderer,
                _gameConfig.RegularSpinConfig,
                "repeated",
                _soundModel.GetWinSound(),
                _soundModel.GetStartSpinSound(),
                _slotParams.ScatterIcons.ToConvertedList(icon => icon.IconIndex));
        }
    }
}
