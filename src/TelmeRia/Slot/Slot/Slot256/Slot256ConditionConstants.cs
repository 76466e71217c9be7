/*
 * Condition key; nameof ties its string to the identifier, so renaming changes it.
 */
namespace TelmeRia.Slot.Slot.Slot256
{
    public static class Slot256ConditionConstants
    {
        public const string IsSpecialWildsReceived = nameof(IsSpecialWildsReceived);
    }
}
