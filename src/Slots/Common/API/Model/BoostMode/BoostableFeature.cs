/*
 * The features a boost can apply to, numbered 0 to 5 in declared order.
 */
namespace Slots.Common.API.Model.BoostMode
{
    public enum BoostableFeature
    {
        BoostWheel,
        DailyBonus,
        HourlyBonus,
        LevelUpRewards,
        PersonalOffers,
        TimeTravelBonus,
    }
}
