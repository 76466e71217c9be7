/*
 * Source kinds; Challenges2Quests maps to "QUEST-SERVICE" and Inbox to "BONUS".
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Challenges2
{
    public enum MilestixroLixSourceType
    {
        [Value("UNKNOWN")]
        Unknown,
        [Value("QUEST-SERVICE")]
        Challenges2Quests,
        [Value("BONUS")]
        Inbox
    }
}
