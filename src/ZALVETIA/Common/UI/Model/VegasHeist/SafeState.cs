/*
 * Vegas Heist safe states. Unknown is first, so it is the default, and its Value string is mixed
 * case while all the others are upper case.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.VegasHeist
{
	public enum SafeState
	{
        [Value("Unknown")]
        Unknown,
        [Value("ROBBED")] 
        Robbed,
        [Value("ACTIVE")] 
        Active,
		[Value("OPENED")] 
        Opened,
		[Value("INACTIVE")] 
        Inactive,
	}
}
