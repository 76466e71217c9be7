/*
 * Quest message triggers, each paired through Value with an upper-case string; StateUpdatedFail
 * maps to "QUEST_FAIL", so a string can't always be derived from its member name.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Challenges2
{
    public enum QuestsMessageTriggerType
    {
        [Value("CURRENT_STATE")] CurrentState,
        [Value("QUESTS_REGENERATED")] QuestsRegenerated,
        [Value("STATE_UPDATED_CLAIM")] StateUpdatedClaim,
        [Value("STATE_UPDATED_ACTIVE")] StateUpdatedActive,
        [Value("STATE_UPDATED_AUTOCLAIM")]
        StateUpdatedAutoClaim,
        [Value("QUEST_FAIL")] StateUpdatedFail,
        [Value("COLLECTED")] Collected,
        [Value("MISSION_ACTIVATED")] MissionActivated,
        [Value("MISSION_CLAIMED")] MissionClaimed
    }
}
