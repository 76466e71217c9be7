/*
 * Swaps scatter icons on the reels for sticky overlay controls and back again. ShowStickyIcons
 * puts a static overlay on each scatter cell of the current response, blanks those reel cells,
 * then starts the overlay animations. RestoreIcons writes each scatter's mapped icon back into the
 * reels and hides the overlays. Both read scatter positions from the current response at call
 * time, and both swallow cancellation of the current stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot283;
using JetBrains.Annotations;
using ReelsEngine.Components;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using static TelmeRia.Slot.ViewReelsExtensions;

namespace TelmeRia.Slot.Slot.Slot285.Sticky
{
    public class Slot285StickyIconsController
    {
        private readonly Lazy<Monosyne.Entities.Index> _drawableIndex;
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot285ScatterConfig _scatterConfig;
        private readonly IStageHolder _stageHolder;
        private readonly Slot285StickyIconsControl _stickyIconsControl;

        /// <summary>
        /// Recomputed on every access by searching the current view reels for any key of
        /// ScatterIconMap, so the result follows whichever response is current at call time.
        /// </summary>
        private IList<IconIndex> ScatterIconIndexes =>
            ViewReels.Find(_scatterConfig.ScatterIconMap.Keys.ToList());

        private List<List<int>> ViewReels => _responseProvider.Current.ViewReels;

        public Slot285StickyIconsController([NotNull] IResponseProvider<SpinResponse> responseProvider,
                                            [NotNull] Slot285StickyIconsControl stickyIconsControl,
                                            [NotNull] Slot285ScatterConfig scatterConfig,
                                            [NotNull] IReelEngine reelEngine,
                                            [NotNull] IStageHolder stageHolder
        )
        {
            _responseProvider = responseProvider;
            _stickyIconsControl = stickyIconsControl;
            _reelEngine = reelEngine;
            _stageHolder = stageHolder;
            _scatterConfig = scatterConfig;
            _drawableIndex = new Lazy<Monosyne.Entities.Index>(() =>
                reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex));
        }


        /// <summary>
        /// Static overlays are awaited in place before the reel cells are blanked. The animations
        /// are then started but not awaited, so this method returns once they have begun.
        /// </summary>
        public async Task ShowStickyIcons()
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            try
            {
                await SwapStaticAsync(token);
                HideIcon();
                ShowStickyAnim(token);
            }
            catch (OperationCanceledException)
            {
            }
        }


        private async Task SwapStaticAsync(CancellationToken token)
        {
            foreach (var index in ScatterIconIndexes)
            {
                // Each overlay is keyed by the cell's position from GetIconPosition, and the found
                // icon id is used as the overlay's state id.
                await _stickyIconsControl.StaticStickyIconAsync(ViewReels.GetIconPosition(index),
                                                              index.DrawableIndex, token);
            }
        }

        private void HideIcon()
        {
            // Cells whose force-stopped entity is null are skipped by the null-conditional call.
            ScatterIconIndexes.ForEach(index =>
                                           _reelEngine.GetForceStopedEntity(index.Reel, index.Line)
                                              ?.Set(_drawableIndex.Value, _scatterConfig.EmptyIcon));
        }

        private void ShowScatterSymbols()
        {
            // A cell holding icon 1 is set to 19, and one holding 19 is set to 20. The map lookup
            // cannot miss, because every found id is a key of the map.
            ScatterIconIndexes.ForEach(index => _reelEngine.GetForceStopedEntity(index.Reel, index.Line)?.Set(
                                           _drawableIndex.Value, _scatterConfig.ScatterIconMap[index.DrawableIndex]));
        }

        private void ShowStickyAnim(CancellationToken token)
        {
            // Each overlay's animation is started without awaiting, in the same cell order as the
            // static step.
            ScatterIconIndexes.ForEach(index =>
                                           _stickyIconsControl.StickyIconAsync(ViewReels.GetIconPosition(index),
                                                                             index.DrawableIndex, token));
        }

        [UsedImplicitly]
        public void RestoreIcons()
        {
            try
            {
                ShowScatterSymbols();
                HideSticky();
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void HideSticky()
        {
            _stickyIconsControl.HideScatters(_stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
