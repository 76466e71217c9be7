/*
 * Jackpot pool tiers, each tagged with a Value string that matches its member name; None is the
 * default.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Jackpot
{
	public enum JackpotPoolName
	{
		[Value("None")]
	    None,	

		[Value("Minor")]
	    Minor,		

		[Value("Major")]
	    Major,		

		[Value("Grand")]
	    Grand,		
		
		[Value("Super")]
	    Super,		

		[Value("Ultimate")]
	    Ultimate
	}
}
