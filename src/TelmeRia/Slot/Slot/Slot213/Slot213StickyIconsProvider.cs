/*
 * Keeps a per-position map of sticky rock states, rebuilt from each spin response. Update reads
 * raw states through Slot213StickyIconsStateProvider, converts names to codes through
 * Slot213IconsStateProvider and replaces the map. Reset empties it, and GetIconsPositionsStates
 * returns a snapshot list.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Slot.Slot.Slot213.Models;

namespace TelmeRia.Slot.Slot.Slot213
{
    internal class Slot213StickyIconsProvider
    {
        private readonly Slot213IconsStateProvider _iconsStateProvider;
        private readonly Slot213StickyIconsStateProvider _stickyIconsStateProvider;

        public Dictionary<int, PositionState> StickyPositionStates { get; private set; } = new Dictionary<int, PositionState>();

        public Slot213StickyIconsProvider(Slot213IconsStateProvider iconsStateProvider, Slot213StickyIconsStateProvider stickyIconsStateProvider)
        {
            _iconsStateProvider = iconsStateProvider;
            _stickyIconsStateProvider = stickyIconsStateProvider;
        }

        public IList<PositionState> GetIconsPositionsStates()
        {
            return StickyPositionStates.Values.ToList();
        }

        public void Update(SpinResponse response)
        {
            if (response == null)
            {
                return;
            }

            var rockIcons = _stickyIconsStateProvider.GetStates(response);
            // The reel count comes from the response rather than config, so the position split
            // follows the reels actually shown.
            var reelCount = response.ViewReels.Count;

            var newStates = new Dictionary<int, PositionState>();
            foreach (var icon in rockIcons)
            {
                var reel = icon.Position % reelCount;
                var line = icon.Position / reelCount;

                var iconState = _iconsStateProvider.GetIconState(icon.State);
                if (iconState != -1)
                {
                    var stickyState = new PositionState(reel, iconState, line);
                    
                    // Dictionary.Add throws if the server lists the same position twice.
                    newStates.Add(icon.Position, stickyState);
                }
            }

            // The previous map is replaced, not merged, so rocks absent from this response
            // disappear.
            StickyPositionStates = newStates;
        }

        public void Reset()
        {
            StickyPositionStates = new Dictionary<int, PositionState>();
        }
    }
}
