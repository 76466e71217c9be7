/*
 * Holds the icon ids, free spin mode ids, animation name and scene paths that this slot's
 * components compare against.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using System.Collections.Generic;

    internal class Slot80Constants
    {
        /// <summary>
        /// Compared with grid cells by the banana peel animation, and replaced by a random id in
        /// the icon enumerator.
        /// </summary>
        public const int BANANA_PEEL_WILD_INDEX = 19;
        /// <summary>
        /// Icons with this id are ordered after all others by Slot80IconDrawOrderComparer.
        /// </summary>
        public const int BONUS_ICON_INDEX = 1;
        public const int GOLD_ICON_INDEX = 99;
        public const string GOLD_ICON_NAME = "icon_gold";
        /// <summary>
        /// Matched against freeSpinModeId. Mode 1 enables the banana peel opening animation; mode 2
        /// makes the reported win zero during free spins when no random multiplier is set.
        /// </summary>
        public const int BANANA_PEEL_FREESPINS_ID = 1;
        public const int SILLY_MONKEY_FREESPINS_ID = 2;
        public const int SURPRISE_ICONS_OFFSET = 8;
        public const int SURPRISE_WILDS_OFFSET = 9;

        public const string SURPRISE_ICON_ANIMATION = "feature";

        public const string FEATURES_SCENE_NAME = "slot/features/scene.object";

        public static readonly List<int> TRANSFORM_TO_WILD_ICONS_INDEXES = new List<int>
                                                                               {
                                                                                   15,
                                                                                   16,
                                                                                   17,
                                                                                   18
                                                                               };

        /// <summary>
        /// Cells with these ids are shifted by SURPRISE_WILDS_OFFSET before regular line animations
        /// are built.
        /// </summary>
        public static readonly List<int> SURPRISE_ICONS_INDEXES = new List<int>
                                                                      {
                                                                          11,
                                                                          12,
                                                                          13,
                                                                          14
                                                                      };
    }
}
