/*
 * Maps an item count to a character count through an ordered threshold list, and holds a coins-up
 * probability.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZALVETIA.Common.UI.Model.Palace
{
    /// <summary>Count of items -> count of characters</summary>
    public class PalaceCharacterPerItemsConfiguration
    {
        public IList<KeyValuePair<int, int>> Config { get; set; }
        public float CoinsUpProbability { get; set; }

        /// <summary>
        /// Keeps the last pair whose key is at most itemsCount and stops at the first larger key,
        /// so keys must ascend; with (0,1),(5,2),(10,3), 7 items give 2, and counts below the first
        /// key still get its value. An empty Config makes First throw.
        /// </summary>
        public int GetCharactersByItems(int itemsCount)
        {
            var prev = Config.First();
            foreach (var pair in Config)
            {
                if (pair.Key > itemsCount)
                {
                    break;
                }

                prev = pair;
            }

            return prev.Value;
        }
    }
}
