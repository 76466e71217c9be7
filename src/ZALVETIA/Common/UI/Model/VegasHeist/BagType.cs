/*
 * Vegas Heist bag kinds tagged with upper-case Value strings.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.VegasHeist
{
	public enum BagType
	{
		[Value("REGULAR")]
		Regular,
		[Value("WIN_ALL")]
		WinAll
	}
}
