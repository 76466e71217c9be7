/*
 * String names for the two mission booster types.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Boosters
{
	public static class BoosterTypes
	{
		public const string ProgressMultiplier = "PROGRESS_MULTIPLIER";
		public const string MilestoneFinisher = "MILESTONE_FINISHER";
	}
}
