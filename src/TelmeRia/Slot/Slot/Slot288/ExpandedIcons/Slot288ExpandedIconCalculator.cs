/*
 * Finds vertical runs of one expandable icon in a spin's visible reels and reports each run as a
 * positioned item. GetPositionedItemsInfo walks every reel top to bottom, and TryGetExpandable
 * measures a run only at its top cell, using AlreadyExpanded to skip cells that continue a run
 * above them. Each result holds the icon id, a Point of (reel, line) and a Size of (1, height),
 * and only runs of two or more cells are reported. ContainsExpandedIcons reuses the same scan.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot280.Frame;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot288.ExpandedIcons
{
    public class Slot288ExpandedIconCalculator : ISlot280PositionedItemCalculator
    {
        /// <summary>
        /// Icon ids that may form an expanded icon; each TryGetExpandable call checks membership
        /// with a linear Contains.
        /// </summary>
        private readonly IList<int> _expandableIcons;

        public Slot288ExpandedIconCalculator(IList<int> expandableIcons)
        {
            _expandableIcons = expandableIcons;
        }

        /// <summary>
        /// The iterator is lazy, so Any stops scanning the reels as soon as the first run is
        /// yielded.
        /// </summary>
        public bool ContainsExpandedIcons(SpinResponse response) => GetPositionedItemsInfo(response).Any();

        public IEnumerable<Slot280PositionedItemInfo> GetPositionedItemsInfo(SpinResponse response)
        {
            var viewReels = response.ViewReels;
            for (int reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                // The last line of a reel is never visited, because a run starting there could
                // only have height 1.
                for (int lineIndex = 0; lineIndex < viewReels[reelIndex].Count - 1; lineIndex++)
                {
                    // TryGetExpandable returns true for any expandable icon, even when no run was
                    // found, so the null check on info is what filters out single cells and
                    // continuation cells.
                    if (TryGetExpandable(viewReels, reelIndex, lineIndex, out Slot280PositionedItemInfo? info) && info is not null)
                    {
                        yield return info;
                    }
                }
            }
        }

        private bool IsExpandable(int iconId) => _expandableIcons.Contains(iconId);

        private bool TryGetExpandable(List<List<int>> viewReels, int reel, int line, out Slot280PositionedItemInfo? info)
        {
            info = null;
            int iconId = viewReels[reel][line];
            bool isExpandable = IsExpandable(iconId);

            if (isExpandable && AlreadyExpanded(viewReels, reel, line, iconId) == false)
            {
                int height = 1;
                for (int i = line + height; i < viewReels[reel].Count; i++)
                {
                    if (iconId != viewReels[reel][i])
                    {
                        break;
                    }
                    height++;
                }
                if (height > 1)
                {
                    info = new Slot280PositionedItemInfo { ItemId = iconId, Position = new Point(reel, line), Size = new Size(1, height)};
                }
            }
            return isExpandable;
        }

        private bool AlreadyExpanded(List<List<int>> viewReels, int reel, int line, int iconId)
        {
            // The decrement changes only this method's copy of line.
            if (line > 0 && viewReels[reel][--line] == iconId)
            {
                return true;
            }
            return false;
        }
    }
}
