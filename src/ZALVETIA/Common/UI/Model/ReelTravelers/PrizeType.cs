/*
 * ReelTravelers prize kinds tagged with Value strings; a distinct type from the ColumbusStrike
 * PrizeType of the same shape.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.ReelTravelers
{
	public enum PrizeType
	{
        [Value("BOARD")]
        Board,
        [Value("GRAND")]
        Grand
    }
}
