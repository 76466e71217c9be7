/*
 * Booster kinds for Columbus Strike; None is first, so it is the enum's default value.
 */
namespace ZALVETIA.Common.UI.Model.ColumbusStrike
{
	public enum BoosterType
	{
        None,
        TimeFreeze,
        MegaBomb
    }
}
