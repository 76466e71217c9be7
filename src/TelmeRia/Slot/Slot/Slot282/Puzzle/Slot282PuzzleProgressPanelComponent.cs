/*
 * Puzzle progress panel component built on PuzzleProgressPanelComponent. It has no tooltip, and it
 * reports wins through the event aggregator using the current spin response. It also holds back
 * the base slot-started handling for a configured delay.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotCommon.Slot282.Puzzle;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot282.Puzzle
{
    internal class Slot282PuzzleProgressPanelComponent : PuzzleProgressPanelComponent
    {
        #region Fields

        private readonly Slot282PuzzleConfig _puzzleConfig;
        private readonly IStageHolder _stageHolder;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        #endregion

        public Slot282PuzzleProgressPanelComponent(
            PuzzleProgressPanel progressPanel,
            Slot282PuzzleConfig puzzleConfig,
            IStageHolder stageHolder,
            ISlotBonus progressBonus,
            IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider,
            IPuzzleFeatureActivationFactory featureActivationFactory)
            : base(progressPanel, progressBonus, featureActivationFactory)
        {
            _puzzleConfig = puzzleConfig;
            _stageHolder = stageHolder;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
        }

        #region Overrides

        /// <summary>
        /// The base receives null as its tooltip.
        /// </summary>
        protected override ControlNode GetTooltip()
        {
            return null;
        }

        protected override void SendWinMessage()
        {
            // The message is not awaited. Both the win amount and the free-spins amount are read
            // from the response current at call time.
            _eventAggregator.SendMessageAsync(new SlotEvents.Win(_responseProvider.Current.WinAmount, _responseProvider.Current.FreeSpinsAmount));
        }

        #endregion

        /// <summary>
        /// The base handling runs only after BonusRestoreDelay has passed. If the current stage is
        /// cancelled during the wait, the cancellation is swallowed and base.OnSlotStarted never
        /// runs.
        /// </summary>
        public override async void OnSlotStarted()
        {
            try
            {
                await GameTimer.Wait(_puzzleConfig.BonusRestoreDelay, token: _stageHolder.CurrentStage.StageCancellationToken);
                base.OnSlotStarted();
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
