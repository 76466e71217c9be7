/*
 * Vegas Heist safe kinds, tagged with upper-case Value strings.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.VegasHeist
{
	public enum SafeType
	{
        [Value("REGULAR")]
        Regular,
        [Value("SECRET")] 
        Secret,
	}
}
