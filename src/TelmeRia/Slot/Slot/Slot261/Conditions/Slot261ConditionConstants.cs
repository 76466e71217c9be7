/*
 * One condition key, its string taken from the identifier by nameof.
 */
namespace TelmeRia.Slot.Slot.Slot261.Conditions
{
    public static class Slot261ConditionConstants
    {
        public const string IsSpinProgressActive = nameof(IsSpinProgressActive);
    }
}
