// ReSharper disable once CheckNamespace
namespace ZALVETIA.Common.Model.BenefitIcons
{
    /// <summary>
    /// Enumerates the page kinds a set of benefit icons can be built for, including left, center
    /// and right options of a three-PP layout; BenefitIconsStateParams.PageType holds one of them.
    /// </summary>
    public enum BenefitIconPageType
    {
        PersonalOffer,
        Boost,
        DepositBox,
        SuperBonusRespin,
        MgapV2,
        RightDefaultSizeOption,
        RollingOffer,
        ColumbusStrikeBooster,
        GenericPP,
        ThreePpLeftOption,
        ThreePpCenterOption,
        ThreePpRightOption
    }
}
