/*
 * Holds one or more lists of jackpot icon ids and maps an id to its position inside the first list
 * that contains it, which is used as the jackpot id.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot280.Jackpot
{
    internal class Slot280JackpotIconsProvider
    {
        private readonly IList<IList<int>> _jackpotIcons;
        /// <summary>
        /// A new flattened list is built on every read.
        /// </summary>
        public IList<int> JackpotIcons => _jackpotIcons.SelectMany(x => x).ToList();

        public Slot280JackpotIconsProvider(params IList<int>[] jackpoIcons)
        {
            _jackpotIcons = jackpoIcons;
        }

        public int GetJackpotId(int iconId)
        {
            foreach (var icons in _jackpotIcons)
            {
                int index = icons.IndexOf(iconId);
                if (index >= 0)
                {
                    return index;
                }
            }

            // An id found in no list yields 0, the same as the first position; with lists
            // [10,11,12] and [20,21], 21 maps to 1 and 99 maps to 0.
            return 0;
        }
    }
}
