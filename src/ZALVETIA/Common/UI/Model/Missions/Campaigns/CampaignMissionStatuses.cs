/*
 * Status strings for a mission inside a campaign; unlike other statuses these carry no prefix.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Campaigns
{
	public static class CampaignMissionStatuses
    {
        public const string Inactive = "INACTIVE";
        public const string Enabled = "ENABLED";
        public const string Finished = "FINISHED";
    }
}
