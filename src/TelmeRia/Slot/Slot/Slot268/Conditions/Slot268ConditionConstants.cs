/*
 * Two condition keys whose string values equal their identifiers through nameof.
 */
namespace TelmeRia.Slot.Slot.Slot268.Conditions
{
    public static class Slot268ConditionConstants
    {
        public const string GoodFortune = nameof(GoodFortune);
        public const string IsReSpinsStartOrEndOrReSpins = nameof(IsReSpinsStartOrEndOrReSpins);
    }
}
