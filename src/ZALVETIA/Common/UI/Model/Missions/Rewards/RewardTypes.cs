/*
 * String names for the two mission reward kinds.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Rewards
{
	public static class RewardTypes
	{
		public const string Immediate = "IMMEDIATE";
		public const string Bonus = "BONUS";
	}
}
