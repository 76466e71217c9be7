/*
 * Ship sizes for Columbus Strike, each paired with an upper-case Value string.
 */
using Monosyne.Ext;
namespace ZALVETIA.Common.UI.Model.ColumbusStrike
{
	public enum ShipType
	{
		[Value("SMALL")]
        Small,
		[Value("MEDIUM")]
        Medium,
		[Value("LARGE")]
        Large
	}
}
