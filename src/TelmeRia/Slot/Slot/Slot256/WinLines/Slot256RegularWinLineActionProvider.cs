/*
 * Builds the win-line action shown after a regular spin, choosing by autospin state. For a manual
 * spin it creates a RegularSpinNoWinLineAction with the regular-spin config, the "repeated" string
 * and the icon indices of wild, bonus and scatter icons; during autospins it creates an
 * AutoSpinNoWinLineAction with no icon lists. Both take the current response's view reels and win
 * lines, the line model, the line renderer and the win sound.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.NoWinLines;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot256.WinLines
{
    public class Slot256RegularWinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly ISlotStateProvider _stateProvider;
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ILineModelProvider _lineModelProvider;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IGameConfig _gameConfig;
        private readonly IGraphicsSlotParams _slotParams;
        private readonly IReelSoundModel _soundModel;

        public WinLineActionType ActionType => WinLineActionType.Regular;

        public Slot256RegularWinLineActionProvider(
            ISlotStateProvider stateProvider,
            IReelEngine reelEngine,
            IResponseProvider<SpinResponse> responseProvider,
            ILineModelProvider lineModelProvider,
            IReelsLinesObject lineRenderer,
            IGameConfig gameConfig,
            IGraphicsSlotParams slotParams,
            IReelSoundModel soundModel)
        {
            _stateProvider = stateProvider;
            _reelEngine = reelEngine;
            _responseProvider = responseProvider;
            _lineModelProvider = lineModelProvider;
            _lineRenderer = lineRenderer;
            _gameConfig = gameConfig;
            _slotParams = slotParams;
            _soundModel = soundModel;
        }

        public Monosyne.Actions.Interval.AbstractIntervalAction GetAction()
        {
            var response = _responseProvider.Current;
            // Autospin state is checked at call time, so switching autospins on or off between
            // spins changes which action type the next call returns.
            if (!_stateProvider.IsAutospins)
            {
                return new RegularSpinNoWinLineAction(
                    _reelEngine,
                    response.ViewReels,
                    response.WinLines,
                    _lineModelProvider.LineModel,
                    _lineRenderer,
                    _gameConfig.RegularSpinConfig,
                    "repeated",
                    _slotParams.WildIcons.ConvertAll(i => i.IconIndex),
                    _slotParams.BonusIcons.ConvertAll(i => i.IconIndex),
                    _slotParams.ScatterIcons.ConvertAll(i => i.IconIndex),
                    _soundModel.GetWinSound());
            }
            // The autospin branch passes no wild, bonus or scatter indices and no "repeated"
            // string.
            return new AutoSpinNoWinLineAction(
                _reelEngine,
                response.ViewReels,
                response.WinLines,
                _lineModelProvider.LineModel,
                _lineRenderer,
                _gameConfig.RegularSpinConfig,
                _soundModel.GetWinSound());
        }
    }
}
