/*
 * Maps each sticky icon's grid position to its PositionState, rebuilding the whole map on Update;
 * Reset empties it.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Slot.Slot199.Models;

namespace TelmeRia.Slot.Slot.Slot199
{
    internal class IconPositionsStateProvider
    {
        public IDictionary<int, PositionState> PositionStates { get; private set; } = new Dictionary<int, PositionState>();

        public void Update(IList<IconIndex> stickyIcons, int reelsCount)
        {
            // A non-empty list smaller than the stored map is ignored, while an empty list passes
            // this check and clears the map.
            if (stickyIcons.Count > 0 && PositionStates.Count > stickyIcons.Count)
            {
                return;
            }
            
            var positionStates = new Dictionary<int, PositionState>();
            foreach (IconIndex iconIndex in stickyIcons)
            {
                int key = reelsCount * iconIndex.Line + iconIndex.Reel;
                var positionState = new PositionState(iconIndex.Reel, iconIndex.DrawableIndex, iconIndex.Line);
                positionStates.Add(key, positionState);
            }

            PositionStates = positionStates;
        }

        public void Reset()
        {
            PositionStates = new Dictionary<int, PositionState>();
        } 
    }
}
