/*
 * Holds the string keys under which Slot286ConditionRegistrar registers its free-spin conditions
 * with the condition provider.
 */
namespace TelmeRia.Slot.Slot.Slot286
{
    public class Slot286ConditionConstants
    {
        public const string IsFreeSpins3x5Progression = "IsFreeSpins3x5Progression";
        public const string FreeSpins3x5 = "FreeSpins3x5";
        public const string FreeSpins6x5 = "FreeSpins6x5";
        public const string FreeSpins3x5Progression = "FreeSpins3x5Progression";
    }
}
