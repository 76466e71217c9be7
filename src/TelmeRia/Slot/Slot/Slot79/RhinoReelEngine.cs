/*
 * A reel engine that, in regular free spins only, raises every id listed in
 * RhinoConstants.CUSTOM_ON_FS_ICONS by 14 before stopping a reel. In every other mode the win
 * tapes pass through unchanged.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Slot.Slot79;
using Monosyne;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot79
{
    internal class RhinoReelEngine : ReelEngine
    {
        private const int CUSTOM_ON_FS_ICONS_INCREMENTER = 14;

        private readonly SlotStateProvider _slotState;

        public RhinoReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject,
            IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator, SlotStateProvider slotState, bool fixFirstLineShift = false)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
        {
            _slotState = slotState;
        }

        /// <summary>
        /// Change indexes to custom ones for regular FS mode only
        /// </summary>
        public override void Stop(int reelIndex, IEnumerable<int> winTapes)
        {
            base.Stop(reelIndex, _slotState.IsRegularFreespins ? PrepareWinTapes(winTapes) : winTapes);
        }

        /// <summary>
        /// Normal for-loop else GC-allocation and Enumerator pile-up were spotted
        /// </summary>
        private IEnumerable<int> PrepareWinTapes(IEnumerable<int> winTapes)
        {
            // Works on a copy, so the caller's sequence is not modified. A null sequence throws
            // ArgumentNullException here.
            var newTapes = new List<int>(winTapes);

            for (var i = 0; i < newTapes.Count; i++)
            {
                // Each entry is checked once, so an id x in the list becomes x + 14 and the result
                // is not checked again.
                if (RhinoConstants.CUSTOM_ON_FS_ICONS.Contains(newTapes[i]))
                    newTapes[i] += CUSTOM_ON_FS_ICONS_INCREMENTER;
            }

            return newTapes;
        }
    }
}
