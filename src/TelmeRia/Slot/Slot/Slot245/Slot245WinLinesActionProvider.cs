/*
 * Builds the win presentation for the regular engine as one sequence. It first publishes a Win
 * message with the current response's win and free spin amounts, then plays the win lines against
 * the regular engine with its free spin config and win sound, and finally clears the drawn lines.
 * The fields are protected and GetAction is virtual, so subclasses can change the sequence.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot245
{
    public class Slot245WinLinesActionProvider : ISlotActionProvider
    {
        protected readonly IResponseProvider<SpinResponse> _responseProvider;
        protected readonly IMultiReelEngine _reelEngine;
        protected readonly ILineModelProvider _lineModelProvider;
        protected readonly IReelsLinesObject _lineRenderer;
        protected readonly IMultiGameConfig _gameConfig;
        protected readonly IReelSoundModel _soundModel;
        protected readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Indexes both the reel engine list and the game config list, so both must have an entry
        /// at this index.
        /// </summary>
        private readonly int _regularEngineIndex;

        public Slot245WinLinesActionProvider(
            IResponseProvider<SpinResponse> responseProvider,
            IMultiReelEngine reelEngine,
            ILineModelProvider lineModelProvider,
            IReelsLinesObject lineRenderer,
            IMultiGameConfig gameConfig,
            IReelSoundModel soundModel,
            IEventAggregator eventAggregator,
            int regularEngineIndex)
        {
            _responseProvider = responseProvider;
            _reelEngine = reelEngine;
            _lineModelProvider = lineModelProvider;
            _lineRenderer = lineRenderer;
            _gameConfig = gameConfig;
            _soundModel = soundModel;
            _eventAggregator = eventAggregator;
            _regularEngineIndex = regularEngineIndex;
        }

        public virtual AbstractIntervalAction GetAction()
        {
            // The constructor arguments below are evaluated when GetAction is called, so the win
            // lines come from the response current at build time.
            return new SequenceInterval(new[]
            {
                GetSendWinMessageAction(),
                new FreeSpinLineAction(
                    reelEngine: _reelEngine.ReelEngines[_regularEngineIndex],
                    lines: _responseProvider.Current.WinLines,
                    lineModelRecovery: _lineModelProvider.LineModel,
                    freeSpinLinesRenderer: _lineRenderer,
                    freeSpinConfig: _gameConfig.GameConfigs[_regularEngineIndex].FreeSpinConfig,
                    winSound: _soundModel.GetWinSound()
                ),
                new ClearLinesAction(_lineRenderer)
            });
        }

        protected AbstractIntervalAction GetSendWinMessageAction()
        {
            // The message is sent inside the delegate, so it fires when the sequence reaches this
            // step and reads the response current at that moment, not at build time.
            return new FuncIntervalAction(() =>
            {
                _eventAggregator.SendMessage(new Win(_responseProvider.Current.WinAmount,
                    _responseProvider.Current.FreeSpinsAmount));
            }, true);
        }
    }
}
