/*
 * Mission flow type string; holds the same text as CampaignFlowTypes.Sequence.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Missions
{
	public static class MissionFlowTypes
    {
        public const string Sequence = "SEQUENCE";
    }
}
