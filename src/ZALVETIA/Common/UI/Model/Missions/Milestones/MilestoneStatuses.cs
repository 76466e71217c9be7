/*
 * Milestone status strings, each prefixed with MILESTONE_; they are plain constants, so nothing
 * here enforces an order between them.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Milestones
{
	public static class MilestoneStatuses
    {
        public const string Preview = "MILESTONE_PREVIEW";
        public const string Active = "MILESTONE_ACTIVE";
        public const string Completed = "MILESTONE_COMPLETED";
        public const string Rewarded = "MILESTONE_REWARDED";
    }
}
