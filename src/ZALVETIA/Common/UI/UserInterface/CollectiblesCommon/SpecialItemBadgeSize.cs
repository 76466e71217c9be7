/*
 * Badge sizes, each carrying a Value attribute string; Small and Big use their own names.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    public enum SpecialItemBadgeSize
    {
        [Value("Small")]
        Small,

        [Value("")]
        Regular,

        [Value("Big")]
        Big
    }
}
