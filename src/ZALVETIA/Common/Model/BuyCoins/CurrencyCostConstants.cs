/*
 * Compile-time limits for buy-coins layouts: six cost options, twelve when boosted, and caps on
 * icon counts.
 */
namespace ZALVETIA.Common.Model.BuyCoins
{
    public static class CurrencyCostConstants
    {
        public const int CurrencyCostCount = 6;
        public const int BoostedCurrencyCostCount = 12;
        public const int MaxBenefitIconsCount = 3;
        public const int MaxTooltipIconsCount = 18;
    }
}
