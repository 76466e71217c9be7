/*
 * Twelve tooltip kinds numbered implicitly from 0, so inserting a member shifts the numbers of
 * every member after it.
 */
namespace ZALVETIA.Common.Model.Tooltip
{
    public enum PromotionTooltipType
    {
        XpMultiplierInfo,
        Menu,
        DepositBoxInitial,
        DepositBoxMaxedOut,
        StatusBoost,
        PromotionsGroup,
        SpecialBonusPromotionType,
        UserInboxPromotion,
        DepositBoxIndicator,
        FriendsGift,
        ChallengeMaintenance,
        CommunicationTooltip
    }
}
