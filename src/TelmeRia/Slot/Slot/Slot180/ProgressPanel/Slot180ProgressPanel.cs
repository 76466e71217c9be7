/*
 * Maps progressive ids to quest states and drives the Slot180 progress panel. The detector splits
 * a block of stateCount × stateRange consecutive ids into numbered states. The panel caps incoming
 * progress at its size. A freshly reset panel that receives an already full progress reports a
 * bonus at once; any other update is left to the base panel.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Core.Presenter;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne.Utils.ProgressivePrizePool;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot180.ProgressPanel
{
    internal class Slot180ProgressivePanelStateDetector
    {
        private readonly int _minState;
        private readonly int _stateRange;
        private readonly int _stateCount;
        private readonly int _maxState;

        public Slot180ProgressivePanelStateDetector(int minState, int stateCount, int stateRange)
        {
            _minState = minState;
            _stateCount = stateCount;
            _stateRange = stateRange;
            // Last id covered by the block; e.g. minState 10, stateCount 3 and stateRange 4 give
            // 10 + 12 - 1 = 21.
            _maxState = _minState + (_stateCount * _stateRange) - 1;
        }

        public int DetectState(int progressiveId)
        {
            if (progressiveId < _minState || progressiveId > _maxState)
            {
                return -1;
            }

            // Counts whole ranges back from the top id, giving states 1 to stateCount. With 10, 3,
            // 4: id 13 gives 3 - 8/4 = 1, id 14 gives 3 - 7/4 = 2, and id 21 gives 3. Ids outside
            // the block return -1.
            return _stateCount - ((_maxState - progressiveId) / _stateRange);
        }
    }

    internal class Slot180ProgressPanel : Components.ProgressPanel.ProgressPanel<Slot180ProgressPanelView>
    {
        public Slot180ProgressPanel(Slot180ProgressPanelView view) : base(view, Array.Empty<int>()) { }

        public override void Reset(int size)
        {
            base.Reset(size);
            Current = 0;
        }

        public override async Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult, ProgressiveState progressiveState)
        {
            FixProgressive(progressiveState);
            // Right after Reset, Current is 0. A full progress then plays the fill animation with
            // no icons and reports a bonus without going through the base update.
            if (Current == 0 && progressiveState.currentProgress == progressiveState.progressiveSize)
            {
                await _view.IncrementProgress(progressiveState.currentProgress, progressiveState.progressiveSize,
                progressiveState.coinsPrizePool, new System.Collections.Generic.List<Core.BaseGame.IconIndex>());
                return new ProgressResult { IsBonus = true };
            }

            return await base.UpdateProgressAsync(spinResult, progressiveState);
        }

        public void SetQuestType(RandomFeatureType questType)
        {
            _view.SetQuestType(questType);
        }

        public void SetLastTriggeredFeatureInfo(Components.RandomFeature.RandomFeatureTriggerInfo<Components.RandomFeature.IRandomFeatureItem> info)
        {
            _view.SetLastTriggeredFeatureInfo(info);
        }

        private void FixProgressive(ProgressiveState progressiveState)
        {
            // Caps progress at the size, e.g. 12 of 10 becomes 10.
            if (progressiveState.currentProgress > progressiveState.progressiveSize)
            {
                progressiveState.currentProgress = progressiveState.progressiveSize;
            }
        }
    }
}
