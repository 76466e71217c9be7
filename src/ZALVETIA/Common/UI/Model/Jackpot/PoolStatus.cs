/*
 * Jackpot pool states, tagged with upper-case Value strings.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Jackpot
{
	public enum PoolStatus
	{
		[Value("ACTIVE")]
	    Active,

		[Value("CLOSED")]
	    Closed
	}
}
