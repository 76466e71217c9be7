namespace Slots.Common.Managers.TotalRewardSocial
{
    /// <summary>
    /// The reward tiers, lowest first; the values are the reward SDK's status ids.
    /// </summary>
    public enum TrsStatusType
    {
        Silver = 1,
        Gold,
        Platinum,
        Diamond,
        RoyalDiamond,
        BlackDiamond
    }
}
