/*
 * Filters parallel lists of ids and values, keeping each id whose matching value passes the given
 * predicate.
 */
using System.Collections.Generic;

namespace TelmeRia.Minigame.MiniGame158 {
    internal class MiniGame158Helper {
        private readonly int _bonusId;

        public MiniGame158Helper(int bonusId) {
            _bonusId = bonusId;
        }

        public List<int> GetIndexesByCondition(IList<int> indexes, IList<long> values, System.Predicate<long> condition) {
            var result = new List<int>();

            // The loop runs over values, so indexes must be at least as long. For example, indexes
            // [7, 8, 9] with values [5, -2, 0] and IsWin give [7].
            for (int i = 0; i < values.Count; i++) {
                if (condition(values[i])) {
                    result.Add(indexes[i]);
                }
            }

            return result;
        }
    }
}
