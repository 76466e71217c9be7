/*
 * Condition keys whose string values equal their own field names through nameof; ReSpinsActive
 * holds "ReSpinsActive".
 */
namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Conditions
{
    public static class Slot252ConditionConstants
    {
        public static string RegularSpinsActive = nameof(RegularSpinsActive);
        public static string FreeSpinsActive = nameof(FreeSpinsActive);
        public static string ReSpinsActive = nameof(ReSpinsActive);
        public static string GiantReSpinsActive = nameof(GiantReSpinsActive);
    }
}
