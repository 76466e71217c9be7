/*
 * The two reward icon sizes; Normal is the default.
 */
namespace ZALVETIA.Common.UI.Model.Reward
{
	public enum RewardIconSizeTypes
	{
		Normal,
		Mini
	}
}
