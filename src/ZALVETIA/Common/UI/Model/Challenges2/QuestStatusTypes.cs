/*
 * Quest statuses with upper-case Value strings; Closed, not an unknown member, is 0 and so the
 * default value.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Challenges2
{
    public enum QuestStatusTypes
    {
        [Value("CLOSED")]
        Closed,
        [Value("OPEN")]
        Open,
        [Value("ACTIVE")]
        Active,
        [Value("CLAIM")]
        Claim,
        [Value("SKIPPED")]
        Skipped,
        [Value("EXPIRED")]
        Expired,
        [Value("COLLECTED")]
        Collected
    }
}
