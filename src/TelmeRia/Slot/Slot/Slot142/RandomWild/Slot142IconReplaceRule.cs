/*
 * Maps icon ids to replacement ids through a static table of inclusive id ranges, so a caller can
 * ask whether an icon is a random wild and what it becomes.
 */
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot142.RandomWild
{
    internal class Slot142IconReplaceRule : IIconReplaceRule
    {
        /// <summary>
        /// The ranges are inclusive and do not overlap, so at most one rule matches; for example,
        /// 18 falls in 15..23 and becomes 12.
        /// </summary>
        private static readonly System.Collections.Generic.List<Slot142IconReplaceRule> RandomWildReplaceRules = new System.Collections.Generic.List<Slot142IconReplaceRule>
        {
            new Slot142IconReplaceRule
            {
                StartIconId = 13,
                EndIconId = 13,
                ReplaceIconId = 25,
            },
            new Slot142IconReplaceRule
            {
                StartIconId = 14,
                EndIconId = 14,
                ReplaceIconId = 26,
            },
            new Slot142IconReplaceRule
            {
                StartIconId = 15,
                EndIconId = 23,
                ReplaceIconId = 12,
            },
        };

        /// <summary>
        /// These fields are set only on the table entries, and both methods read the table rather
        /// than this instance's own values.
        /// </summary>
        public int StartIconId;
        public int EndIconId;
        public int ReplaceIconId;


        public bool IsRandomWildIcon(int iconId)
        {
            return RandomWildReplaceRules.Any(x => iconId >= x.StartIconId && iconId <= x.EndIconId);
        }

        public int GetReplacedWildIcon(int iconId)
        {
            var ruleResult = RandomWildReplaceRules.FirstOrDefault(x => iconId >= x.StartIconId && iconId <= x.EndIconId);
            // An id outside every range comes back unchanged; for example, 24 returns 24.
            return ruleResult?.ReplaceIconId ?? iconId;
        }
    }
}
