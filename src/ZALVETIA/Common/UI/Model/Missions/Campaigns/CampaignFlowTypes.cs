/*
 * Campaign flow type string; holds the same text as MissionFlowTypes.Sequence.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Campaigns
{
	public static class CampaignFlowTypes
    {
        public const string Sequence = "SEQUENCE";
    }
}
