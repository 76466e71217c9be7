/*
 * Finds the progressive icons that landed on each active free-spin engine, and caps how many count
 * by the progress still left to earn. Engines are visited in the configured pass order, and the
 * remaining room carries over from one engine to the next. Each engine with at least one counted
 * icon yields an IconAnimationInfo with its icon cells and the position of the engine's holder.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Components;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    internal class Slot119ProgressiveParser {
        public Slot119ProgressiveParser(MultiEngineResponseHolder responseHolder, MultiReelEngines multiReelEngines, Slot119ProgressiveStateHelper progressiveStateGetter, int progressiveIconId, int[] enginesPassOrder) {
            _responseHolder = responseHolder;
            _multiReelEngines = multiReelEngines;
            _progressiveStateHelper = progressiveStateGetter;
            _progressiveIconId = progressiveIconId;
            _enginesPassOrder = enginesPassOrder;
        }

        public List<IconAnimationInfo> GetProgressiveIcons(SpinResponse current, SpinResponse previous) {
            // Returns null when progress was already complete before this spin, so no coins fly.
            if (_progressiveStateHelper.IsEndOfProgressReached(previous)) {
                return null;
            }

            ProgressiveState progress = _progressiveStateHelper.GetProgressiveState(previous);
            // The room comes from the previous response: a size of 10 with progress 7 leaves room
            // for 3 icons.
            int limit = progress.progressiveSize - progress.currentProgress;
            
            List<IconAnimationInfo> icons = null;
            foreach (int reelEngineIndex in _enginesPassOrder) {
                if (!_progressiveStateHelper.IsProgressiveEngineActive(current, reelEngineIndex)) {
                    continue;
                }

                IconAnimationInfo iconInfo = GetProgressiveIcons(_responseHolder.SubViewReels[reelEngineIndex], reelEngineIndex, limit);
                if (iconInfo == null) {
                    continue;
                }
                
                // Example: with limit 3, if the first engine has 2 icons and the next has 4, the
                // first keeps 2 and limit drops to 1. The second engine then keeps only its first
                // icon in scan order.
                limit -= iconInfo.Icons.Count;
                icons ??= new List<IconAnimationInfo>();
                icons.Add(iconInfo);
            }

            return icons;
        }

        /// <summary>
        /// Scans column by column, top to bottom within each column, keeps the first limit matches
        /// and returns null when none are kept.
        /// </summary>
        private IconAnimationInfo GetProgressiveIcons(List<List<int>> viewReels, int engineIndex, int limit) {
            List<IconIndex> icons = null;
            for (var x = 0; x < viewReels.Count; x++) {
                for (var y = 0; y < viewReels[x].Count; y++) {
                    int iconId = viewReels[x][y];
                    if (iconId != _progressiveIconId) {
                        continue;
                    }

                    // The post-decrement lets limit go below zero once the cap is hit, which only
                    // keeps later matches out.
                    if (limit-- > 0) {
                        icons ??= new List<IconIndex>();
                        icons.Add(new IconIndex(x, y, iconId));
                    }
                }
            }

            if (icons == null) {
                return null;
            }

            GameComponent engine = _multiReelEngines.ReelEngines[engineIndex].IconRenderObject.GameComponent;
            // The holder position is taken from the parent of the engine's render component and is
            // passed on with the icons to the flight animation.
            return new IconAnimationInfo {
                ReelEngineIndex = engineIndex,
                Icons = icons,
                HolderPosition = engine.GetParent().GetTransformModel().Position
            };
        }

        private readonly MultiEngineResponseHolder _responseHolder;
        private readonly MultiReelEngines _multiReelEngines;
        private readonly Slot119ProgressiveStateHelper _progressiveStateHelper;
        private readonly int _progressiveIconId;
        private readonly int[] _enginesPassOrder;
    }
}
