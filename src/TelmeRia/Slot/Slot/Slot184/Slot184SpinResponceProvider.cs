/*
 * Converts spin responses and, for each stopped progressive of the stage being shown, swaps its
 * collectible icons on the view reels for substitutes. On the first response, the prior stage is
 * inferred from how many progressives past the first twelve are stopped. After every conversion
 * the current stage is stored, so a spin that moves to a new stage is still drawn with the old
 * stage's icon tables.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot184
{
    internal class Slot184SpinResponceProvider : SpinResponseProvider
    {
        private readonly Slot184Config _config;

        private bool _stageInited;
        private int _previousGameStage;
        /// <summary>
        /// Progressive entries below this index are ignored when counting completed items.
        /// </summary>
        private const int UseLessProgressiveCount = 12;
        private const int ProgressesToComplete = 3;

        public Slot184SpinResponceProvider(Slot184Config config)
        {
            _config = config;
        }

        public override SpinResponse ConvertObject(SpinGameResponse obj)
        {
            var spinResponse = base.ConvertObject(obj);
            var spinProgressives = spinResponse.ProgressiveStates;
            var gameStage = obj.spinResult.gameStage;
            if (!_stageInited)
            {
                InitGameStage(spinProgressives, gameStage);
                _stageInited = true;
            }

            // Both branches yield the stage stored from the previous call; for example, previous 0
            // and current 1 gives 0.
            var stage = _previousGameStage == gameStage ? gameStage : _previousGameStage;
            var progressiveIcons = _config.ProgressiveIcons[stage];

            var stoppedProgresives = spinProgressives
                .Where(i => progressiveIcons.Contains(i.id))
                .ToList();

            foreach (var spinProgressive in stoppedProgresives)
            {
                if (spinProgressive.stopped)
                {
                    var progressiveIndex = _config.ProgressiveIcons[stage].IndexOf(spinProgressive.id);
                    // ProgressiveIcons and CollectiblesIcons are parallel per stage: the same
                    // index pairs a progressive id with its collectible icon.
                    var progressiveIcon = _config.CollectiblesIcons[stage][progressiveIndex];
                    var iconsIndexs = spinResponse.FindIcons(progressiveIcon);
                    if (iconsIndexs.Count > 0)
                    {
                        foreach (var iconIndex in iconsIndexs)
                        {
                            var collectableIndex = _config.CollectiblesIcons[stage].IndexOf(iconIndex.DrawableIndex);
                            // ViewReels is indexed reel first, then line.
                            spinResponse.ViewReels[iconIndex.Reel][iconIndex.Line] =
                                    _config.SubstitueCollectiblesIcons[stage][collectableIndex];
                        }
                    }
                }
            }

            _previousGameStage = gameStage;

            return spinResponse;
        }

        private void InitGameStage(List<ProgressiveState> progressiveStateList, int gameStage)
        {
            var completedItemsCount = CountCompletedItems(progressiveStateList);
            if (completedItemsCount == 0)
                return;

            // Example: three completed items at stage 1 means the stage just advanced, so previous
            // becomes 0, while four leaves it at 1. With none completed, the field keeps its
            // default of 0.
            _previousGameStage = completedItemsCount % ProgressesToComplete == 0 ? gameStage - 1 : gameStage;
        }

        private int CountCompletedItems(List<ProgressiveState> progressiveStateList)
        {
            var count = 0;
            for (var i = UseLessProgressiveCount; i < progressiveStateList.Count; i++)
            {
                if (progressiveStateList[i].stopped)
                    count++;
            }
            return count;
        }
    }
}
