/*
 * Mission status strings, each prefixed with MISSION_. They are independent constants, and their
 * order in the class does not mark any lifecycle order; Completed, for example, comes after
 * Rewarded.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Missions
{
	public static class MissionStatuses
    {
        public const string Preview = "MISSION_PREVIEW";
        public const string Active = "MISSION_ACTIVE";
        public const string Expired = "MISSION_EXPIRED";
        public const string Rewarded = "MISSION_REWARDED";
        public const string Completed = "MISSION_COMPLETED";
    }
}
