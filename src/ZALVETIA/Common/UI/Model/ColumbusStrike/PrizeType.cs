/*
 * Columbus Strike prize kinds, each tagged with an upper-case Value string; ReelTravelers declares
 * a separate type with the same members.
 */
using Monosyne.Ext;
namespace ZALVETIA.Common.UI.Model.ColumbusStrike
{
	public enum PrizeType
	{
        [Value("BOARD")]
        Board,
        [Value("GRAND")]
        Grand
    }
}
