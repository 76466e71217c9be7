/*
 * Plays the progress-collection sequence for the current spin. First it swaps key icons on the
 * reels for their keyless versions. Then it creates sticky flying items at those cells and, one
 * item at a time, animates it, flies it to its target and removes its sticky overlay. After that
 * it updates both panel groups with the feature's progress for the current bet. Finally it hides
 * the gravestone panels if any feature has reached the maximum.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Minigame.Reels;
using TelmeRia.Minigame.Reels.SlotCommon;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276ProgressiveController
    {
        private readonly IReelEngine _reelEngine;
        private readonly GameFeatureManager _betManager;
        private readonly ISlot276FlyingConfig _flyingConfig;
        private readonly Slot276FlyIconProvider _flyIconProvider;
        private readonly ISlot276ProgressiveConfig _progressiveConfig;
        private readonly Slot276ProgressDataProvider _progressDataProvider;
        private readonly Slot276FlyingIconsController _flyingIconsController;
        private readonly Slot276StickyIconsController _stickyIconsController;
        private readonly Slot276ProgressPanelsViewController _progressPanelsViewController;
        private readonly Slot276GravestonePanelsViewController _gravestonePanelsViewController;

        public Slot276ProgressiveController(
            IReelEngine reelEngine,
            GameFeatureManager betManager,
            ISlot276FlyingConfig flyingConfig,
            Slot276FlyIconProvider flyIconProvider,
            ISlot276ProgressiveConfig progressiveConfig,
            Slot276ProgressDataProvider progressDataProvider,
            Slot276FlyingIconsController flyingIconsController,
            Slot276StickyIconsController stickyIconsController,
            Slot276ProgressPanelsViewController progressPanelsViewController,
            Slot276GravestonePanelsViewController gravestonePanelsViewController)
        {
            _reelEngine = reelEngine;
            _betManager = betManager;
            _flyingConfig = flyingConfig;
            _flyIconProvider = flyIconProvider;
            _progressiveConfig = progressiveConfig;
            _progressDataProvider = progressDataProvider;
            _flyingIconsController = flyingIconsController;
            _stickyIconsController = stickyIconsController;
            _progressPanelsViewController = progressPanelsViewController;
            _gravestonePanelsViewController = gravestonePanelsViewController;
        }

        public async Task UpdateProgressAsync(CancellationToken token)
        {
            var iconIndexList = _flyIconProvider.GetFlyIcons().ToList();
            // The keyless icon id is found by each cell's DrawableIndex. The reel cells are
            // switched before the flying items are created over them.
            iconIndexList.ForEach(i => 
                _reelEngine.SetIconId(i.Reel, i.Line, _flyingConfig.IconWithoutKeyIdByIconWithKeyId[i.DrawableIndex]));

            // All items are created concurrently. The returned array keeps the order of
            // iconIndexList, and that order drives the loop below.
            var flyingItemsUiControl =
                await _stickyIconsController.StickIconsAsync(iconIndexList, token);

            // The progress is read once, before the loop, so every item shows the final value from
            // the response and not an intermediate step.
            var progressByBet = _progressDataProvider.GetData().GetProgressByBetId(_betManager.BetId);
            foreach (var flyIcon in flyingItemsUiControl)
            {
                await flyIcon.AnimAsync(token).WithCancellation(token);
                await _flyingIconsController.FlyAsync(flyIcon, token).WithCancellation(token);

                // The overlay is removed only after the flight ends, at the position recorded when
                // the item was created.
                _stickyIconsController.RemoveIcon(flyIcon.CurrentPosition);

                // First throws InvalidOperationException when the bet's progress has no item whose
                // progressId equals this FeatureId. When several items share a feature, each one
                // sets the same final value.
                var progress = progressByBet.First(p => p.progressId == flyIcon.FeatureId).value;
                await _progressPanelsViewController.SetProgressAsync(flyIcon.FeatureId, progress, token).WithCancellation(token);

                await _gravestonePanelsViewController.SetProgressAsync(flyIcon.FeatureId, progress, token).WithCancellation(token);
            }

            // The negated All is true when at least one item's value equals MaxProgressSize. For
            // example, with a maximum of 5 and values {2, 5, 1, 3, 4}, the gravestone panels are
            // disabled.
            if (!progressByBet.All(p => p.value != _progressiveConfig.MaxProgressSize))
            {
                _gravestonePanelsViewController.Enable(false);
            }
        }
    }
}
