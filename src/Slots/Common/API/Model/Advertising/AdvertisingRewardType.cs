/*
 * Lists the kinds of reward an advert can grant, in alphabetical order; values are numbered by
 * position, so a new name inserted mid-list renumbers every later one.
 */
namespace Slots.Common.API.Model.Advertising
{
    public enum AdvertisingRewardType
    {
        AnyCarReward,
        Chest,
        Coins,
        CylinderHead,
        EventCarCraft,
        EventExchangePackage,
        FivePercentEventCoins,
        IremSteering,
        Jackpot,
        Key,
        SpeedPart,
        TenPercentEventCoins,
        UnlimitedCashWheel,
    }
}
