/*
 * Lists the positions in the current response's view that are not sticky.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    public class Slot269RespinLightsDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _response;

        private List<List<int>> ViewReels => _response.Current.ViewReels;

        public Slot269RespinLightsDataProvider(IResponseProvider<SpinResponse> response)
        {
            _response = response;
        }

        public IList<int> GetEmptyPositions()
        {
            var result = new List<int>();
            for (var column = 0; column < ViewReels.Count; column++)
            {
                for (var row = 0; row < ViewReels[column].Count; row++)
                {
                    // Positions are numbered row by row across columns. With 5 reels, row 1 of
                    // reel 2 gives 1 * 5 + 2 = 7.
                    var index = row * ViewReels.Count + column;
                    if (!_response.Current.StickyIndexes.Contains(index))
                    {
                        result.Add(row * ViewReels.Count + column);
                    }
                }
            }

            return result;
        }
    }
}
