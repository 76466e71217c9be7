/*
 * Campaign status strings, each prefixed with CAMPAIGN_.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Campaigns
{
	public static class CampaignStatuses
    {
        public const string Active = "CAMPAIGN_ACTIVE";
        public const string Rewarded = "CAMPAIGN_REWARDED";
    }
}
