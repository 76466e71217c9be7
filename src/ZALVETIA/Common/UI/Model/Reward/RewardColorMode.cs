/*
 * Colour modes for showing a reward; Light is first, so it is the default.
 */
namespace ZALVETIA.Common.UI.Model.Reward
{
	public enum RewardColorMode
	{
		Light,
		Dark,
		Brown,
		Empty
	}
}
