/*
 * Holds the shared icon ids, durations and derived icon lists that other code reads for this slot.
 * The derived lists are built once, when the class is first used, by combining the feature icon
 * ids into the full set of landed icons.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot180
{
    public static class Slot180Constants
    {
        public const int ProgressiveExceptionId = 16;
        public const int MinigameId = 41;
        public const int WildIconId = 2;
        public const int FallDuration = 600;
        public const int MoveDuration = 1000;
        public const int WildReelAnimationDuration = 2100;

        public const int ProgressiveQuestRange = 5;
        public const int ProgressiveStartId = 1;
        public const int ProgressiveQuestCount = 3;

        public const int RespinFeatureIconId = 13;
        public const int RespinPostFeatureIconId = 42;
        public const int WildReelIconId = 40;
        public const int BigWildReelIconid = 58;
        public const int BigWildReelComplexIconId = 4031;

        private const int RandomMiltiplierPostFeatureStartIconId = 29;
        private const int RandomMultiplierPostFeatureIconsCount = 10;
        private const int RandomMultiplierPostFeatureTransitionStartIconId = 45;

        public static readonly IDictionary<int, int> RandomMultiplierIconIds = new Dictionary<int, int>
        {
            {27, 43},
            {28, 44},
        };
        /// <summary>
        /// Maps ten consecutive icon ids one to one onto ten transition ids: 29 maps to 45, 30 to
        /// 46, and so on up to 38 mapping to 54.
        /// </summary>
        public static readonly IDictionary<int, int> RandomFeatureMultiplierPostIconTransitions = Enumerable.Range(0, RandomMultiplierPostFeatureIconsCount)
            .ToDictionary(k => RandomMiltiplierPostFeatureStartIconId + k,
                v => RandomMultiplierPostFeatureTransitionStartIconId + v);

        public const int RandomWildSurrogateIconId = 59;
        public const int RandomWildDrawableIndexCorrection = 42;

        public const int CashpayPostFeatureIconId = 55;

        public const int ProgressiveFeatureIconId = 16;
        public const int ProgressivePostFeatureIconId = 56;
        public const int FinishProgressiveFeatureIconId = 18;
        public const int FinishProgressivePostFeatureIconId = 57;

        /// <summary>
        /// Eight consecutive ids starting at 19, that is 19 through 26.
        /// </summary>
        public static readonly IList<int> CashpayIconIds = Enumerable.Range(19, 8).ToList();

        /// <summary>
        /// Static readonly fields initialize in declaration order, so this list must stay below
        /// RandomMultiplierIconIds and CashpayIconIds; moved above them, it would read null. It
        /// holds the respin, progressive and finish-progressive ids, then the multiplier keys, then
        /// 19 through 26.
        /// </summary>
        public static readonly IList<int> RandomFeatureLandingIcons = new[] { RespinFeatureIconId, ProgressiveFeatureIconId, FinishProgressiveFeatureIconId }
            .Concat(RandomMultiplierIconIds.Keys)
            .Concat(CashpayIconIds)
            .ToList();

        public static readonly IList<int> MinigamePossbileMultipliers = new List<int>() {125, 250, 400};

        /// <summary>
        /// Puts the two wild reel ids in front of the landing icons and appends the transition keys
        /// 29 through 38.
        /// </summary>
        public static readonly IReadOnlyList<int> LandedIcons = new List<int> { WildReelIconId, BigWildReelIconid }
            .Concat(RandomFeatureLandingIcons)
            .Concat(RandomFeatureMultiplierPostIconTransitions.Keys)
            .ToList();
    }
}
