/*
 * Reward status strings, with no prefix, so they overlap text such as ACTIVE used by other status
 * classes.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Rewards
{
	public static class RewardStatuses
	{
		public const string Inactive = "INACTIVE";
		public const string Active = "ACTIVE";
		public const string Created = "CREATED";
		public const string Rewarded = "REWARDED";
	}
}
