/*
 * Three directions a Columbus Strike ship can take, with no Value strings attached.
 */
namespace ZALVETIA.Common.UI.Model.ColumbusStrike
{
	public enum ShipDirection
	{
		RightDown,
        Right,
        RightUp
	}
}
