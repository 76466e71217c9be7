/*
 * Tooltip alignment options, each tagged with a Value attribute string equal to its name.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Challenges2.Tooltip
{
    public enum Challenges2RewardTooltipAlignment
    {
        [Value("Center")] 
        Center,

        [Value("Right")] 
        Right
    }
}
