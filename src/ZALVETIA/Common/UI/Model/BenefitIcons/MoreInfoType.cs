/*
 * More-info kinds; Unknown is 0 and has no Value attribute, while the others map to camel-case
 * strings.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.BenefitIcons
{
    public enum MoreInfoType
    {
        Unknown,
        [Value("goldenWheel")]
        GoldenWheel,
        [Value("legacyBonus")]
        LegacyBonus,
        [Value("luckyScratch")]
        LuckyScratch
    }
}
