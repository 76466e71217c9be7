/*
 * Aligns the reel engines and the movable icon objects with an iteration's initial view. It first
 * writes the view into the engines, keeping only fallen-icon ids and blanking the rest. It then
 * checks every cell on its own, creating missing icon objects for fallen ids and removing objects
 * where the cell holds another id. Engine writes happen synchronously and before any icon creation
 * starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Slots.Common.Helpers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public class Slot245SyncFallenIconsProcessor : ISlot245FallenIconsIterationProcessor
    {
        private readonly IIconMovementController _movementController;
        private readonly Slot245FallenIconsFactory _iconsFactory;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot245FallenIconsConfig _config;
        private readonly IMultiReelEngine _reelEngine;
        private readonly IList<int> _fallenIconIds;

        public Slot245SyncFallenIconsProcessor(IIconMovementController movementController,
            Slot245FallenIconsFactory iconsFactory, IStageHolder stageHolder, ISlot245FallenIconsConfig config, IMultiReelEngine reelEngine)
        {
            _movementController = movementController;
            _iconsFactory = iconsFactory;
            _stageHolder = stageHolder;
            _config = config;
            _reelEngine = reelEngine;

            // Every id listed under any state, flattened and deduplicated, is treated as a fallen
            // icon here.
            _fallenIconIds = _config.FallenIconsStateIds.SelectMany(i => i.Value).Distinct().ToList();
        }

        public Task ProcessAsync(Slot245FallenIconsItemModel iteration, CancellationToken token)
        {
            var viewReels = iteration.FallenIcons.InitialViewReels;

            // Engines are updated before the per-cell tasks start, so icon creation sees the
            // filtered reels.
            SynchronizeReeIcons(viewReels);

            var syncTask = Task.WhenAll(viewReels.Process(SyncSingleIconAsync));

            return syncTask.WithCancellation(token);
        }

        private void SynchronizeReeIcons(List<List<int>> viewReels)
        {
            // Each transposed list is indexed by engine, and each entry in it is one reel, which
            // is how SetIconLine reads it.
            var engineViews = viewReels.Transpose();

            for (int engineIndex = 0; engineIndex < engineViews.Count; engineIndex++)
            {
                // Ids that are not fallen icons become EmptyIconId: with only 7 fallen, [7, 3]
                // becomes [7, Empty].
                ReplaceExtraSymbols(engineViews[engineIndex]);

                // List i goes to engine i + 1, matching the Y + 1 offset used when removing icons.
                SetIconLine(engineIndex + 1, engineViews[engineIndex]);
            }
        }

        private void ReplaceExtraSymbols(IList<int> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i] = _fallenIconIds.Contains(list[i]) ? list[i] : _config.EmptyIconId;
            }
        }

        public void SetIconLine(int engineIndex, IList<int> viewReels)
        {
            var engine = _reelEngine.ReelEngines[engineIndex];
            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                // The same id is written to rows 0 and 1 of the engine.
                engine.SetIconId(reel, 0, viewReels[reel]);
                engine.SetIconId(reel, 1, viewReels[reel]);
            }
        }

        private async Task CreateIconAsync(IconIndex index)
        {
            // Creation uses the current stage's token, not the iteration's, and the check after it
            // keeps an icon from being added once that stage is cancelled.
            var icon = await _iconsFactory.CreateAsync(index, _stageHolder.CurrentStage.StageCancellationToken);

            _stageHolder.CurrentStage.StageCancellationToken.ThrowIfCancellationRequested();

            _movementController.AddIcon(icon, index.AsPoint());
        }

        private Task SyncSingleIconAsync(IconIndex index)
        {
            var point = index.AsPoint();
            var isExists = _movementController.IsExists(point);

            // Four cases: a fallen id that already exists is left alone, and a fallen id that is
            // missing is created. Any other id that exists is removed, and any other id that is
            // missing needs nothing.
            if (_fallenIconIds.Contains(index.DrawableIndex))
            {
                if (isExists == true) return Task.CompletedTask;

                return CreateIconAsync(index);
            }
            else
            {
                if (isExists == true) _movementController.RemoveIcon(point);

                return Task.CompletedTask;
            }
        }
    }
}
