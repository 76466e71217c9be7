/*
 * Bar message triggers, each paired through Value with an upper-case string; CurrentState maps to
 * "CURRENT_STATE", like its namesake in QuestsMessageTriggerType.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Challenges2
{
    public enum BarMessageTriggerType
    {
        [Value("BAR_CREATED")] BarCreated,
        [Value("CURRENT_STATE")] CurrentState,
        [Value("PROGRESS_UPDATED")] ProgressUpdated,
        [Value("BAR_REGENERATED")] BarRegenerated,
        [Value("BAR_COMPLETED")] BarCompleted,
    }
}
