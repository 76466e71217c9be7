/*
 * Milestone statuses with upper-case Value strings; Locked is 0, the default.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Challenges2
{
    public enum MilestoneStatusTypes
    {
        [Value("LOCKED")]
        Locked,
        [Value("REWARDED")]
        Rewarded,
        [Value("LOST")]
        Lost
    }
}
