/*
 * Maps icon ids to the lists of ids the icon replacer may substitute on fake reels. Regular play
 * and battle play have separate tables.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot272.Config.SmartFakeReels
{
    public class Slot272SmartFakeReelsConfig
    {
        /// <summary>
        /// Key 15 maps to a list built from Range(3, 12). Keys 90 to 94 each map to three
        /// consecutive ids, running from 19, 20, 21 up to 31, 32, 33.
        /// </summary>
        public Dictionary<int, IList<int>> RegularIconReplaceRules { get; } = new Dictionary<int, IList<int>>
        {
            [15] = new Range(3, 12).ToList(),
            [90] = new List<int> {19, 20, 21},
            [91] = new List<int> {22, 23, 24},
            [92] = new List<int> {25, 26, 27},
            [93] = new List<int> {28, 29, 30},
            [94] = new List<int> {31, 32, 33},
        };

        /// <summary>
        /// Battle rules are keyed by -1 and 0, each with a single replacement id.
        /// </summary>
        public Dictionary<int, IList<int>> BattleIconReplaceRules { get; } = new Dictionary<int, IList<int>>
        {
            [-1] = new List<int> {70},
            [0] = new List<int> {71},
        };
    }
}
