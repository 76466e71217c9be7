/*
 * Maps chest wild icon ids to substitute ids through two parallel lists in the chest config:
 * position i in ChestWildIds pairs with position i in ChestWildSubstituteIds.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress.Replace {
    using Slots.Common.Presentation;
    using Shared;
    using Shared.Slot.Components.ProgressAccumulator;
    using Slot142.RandomWild;
    using Monosyne;
    using SlotCommon.Slot237;
    using System.Linq;

    /// <summary>
    /// Правило смены вайлда
    /// </summary>
    internal class Slot237IconReplaceRule : IIconReplaceRule {
        private readonly ISlot237ChestConfig _chestConfig;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Slot237IconReplaceRule(ISlot237ChestConfig chestConfig) {
            _chestConfig = chestConfig;
        }

        public bool IsRandomWildIcon(int iconId) {
            return _chestConfig.ChestWildIds.Contains(iconId);
        }

        /// <summary>
        /// With ChestWildIds [101, 102] and substitutes [201, 202], id 102 gives index 1 and
        /// returns 202. An id missing from the list gives -1 and is returned unchanged.
        /// </summary>
        public int GetReplacedWildIcon(int iconId) {
            var index = _chestConfig.ChestWildIds.IndexOf(iconId);
            if (index >= 0) {
                return _chestConfig.ChestWildSubstituteIds[index];
            }
            return iconId;
        }
    }       
}
