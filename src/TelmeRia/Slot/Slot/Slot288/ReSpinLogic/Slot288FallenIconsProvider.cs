/*
 * Picks the reel positions that trigger a re-spin win from the current spin response. The view
 * reels are transposed into a boolean mask of anticipation-icon hits. The first mask entry with at
 * least the configured minimum number of hits wins.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot245.FallenIcons;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot288.ReSpinLogic
{
    public class Slot288FallenIconsProvider : IFallenIconsProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly int _minIconForRsWin;

        public Slot288FallenIconsProvider(IResponseProvider<SpinResponse> responseProvider, int minIconForRsWin)
        {
            _responseProvider = responseProvider;
            _minIconForRsWin = minIconForRsWin;
        }

        public IList<IconIndex> GetIcons(IList<int> anticipationIcons)
        {
            var mask = _responseProvider.Current.ViewReels.Transpose().GetIconsBooleanMask(anticipationIcons);
            for (var i = 0; i < mask.Count; i++)
            {
                // Hit offsets are flattened as j + i times the entry length, then mapped to
                // IconIndex values. For example, entry 1 of length 5 with hits at 0, 2 and 4 and a
                // minimum of 3 gives 5, 7 and 9. If no entry qualifies, the result is an empty
                // list rather than null.
                var iconsIndexes = mask[i].Values.FindAllIndexesOf(j => j);
                if (iconsIndexes.Count >= _minIconForRsWin)
                    return iconsIndexes.Select(j => j + i*mask[i].Count)
                        .Select(l => _responseProvider.Current.ViewReels.GetIndex(l)).ToList();
            }
            return new List<IconIndex>();
        }
    }
}
