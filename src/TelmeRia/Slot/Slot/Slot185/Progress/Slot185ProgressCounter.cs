/*
 * Tracks Slot185 progress in a puzzle progress panel and adds each positive progress gain to a
 * shared counter. After every update it broadcasts the counter's total as a gems-count event.
 * Initialize replaces the response's checkpoints with one fixed checkpoint before the base setup
 * runs, and map-open requests are ignored.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot185.Progress
{
    /// <summary>
    /// The same counter instance is handed to the panel through its constructor, so anything else
    /// holding it sees the gains the panel adds.
    /// </summary>
    internal class Slot185ProgressCounter
    {
        public int AvailableProgressAmount { get; set; }
    }
    
    internal class Slot185ProgressPanel: PuzzleProgressPanel
    {
        private readonly Slot185ProgressCounter _progressCounter;
        private IEventAggregator _eventAggregator;
        
        public Slot185ProgressPanel(Slot185ProgressPanelView view, ISlotStateProvider stateProvider, List<int> progressIcons, int featureEngineIndex, Slot185ProgressCounter progressCounter, int progressivePicturesCount = 2) : 
            base(view, stateProvider, progressIcons, featureEngineIndex, progressivePicturesCount)
        {
            _progressCounter = progressCounter;
        }

        public override void Initialize(ProgressiveState progressiveState, MachineEnvironment machineEnvironment)
        {
            _eventAggregator = machineEnvironment.EventAggregator;
            
            // we use custom checkpoints (there is no checkpoints in response)
            progressiveState.checkpoints = new List<ProgressiveCheckpoint>()
            {
                new ()
                {
                    // The coordinate is int.MaxValue, so progress values stay below this single
                    // checkpoint.
                    winType = "COLLECT_AVG_BET_MULTIPLIER_PRIZE",
                    coordinate = Int32.MaxValue
                }
            };
            
            // The checkpoint list must be replaced before this call so the base initialization
            // sees the custom checkpoint.
            base.Initialize(progressiveState, machineEnvironment);
        }

        public override async Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult, ProgressiveState progressiveState)
        {
            // The difference is taken before the base update runs, so it compares the incoming
            // progress with the panel's value from before this spin. Example: Current 4 and
            // currentProgress 7 give 3.
            var diff = progressiveState.currentProgress - base.Current;
            
            var result = await base.UpdateProgressAsync(spinResult, progressiveState);
            
            // Only gains are added; a drop or no change leaves the counter as it is.
            if (diff > 0)
            {
                _progressCounter.AvailableProgressAmount += diff;
            }
            
            // The send is not awaited. The event carries the total counter, not this spin's
            // difference, and it is sent even when nothing was added.
            _ = _eventAggregator.SendMessageAsync(new Slot163Events.GemsCountChanged(_progressCounter.AvailableProgressAmount));
            
            return result;
        }

        protected override Task OnOpenMapRequested(bool openedAutomatically, ProgressiveState progressiveState)
        {
            // won't process map opens, since we open map when progress gained
            return Task.FromResult<object>(null);
        }
    }
}
