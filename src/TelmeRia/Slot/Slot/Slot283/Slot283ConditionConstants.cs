/*
 * Condition names as string constants; each value is spelled exactly like its constant name.
 */
namespace TelmeRia.Slot.Slot.Slot283
{
    public class Slot283ConditionConstants
    {
        public const string BeforeBonusBigWin = "BeforeBonusBigWin";
        public const string BeforeBonusMegaWin = "BeforeBonusMegaWin";
        public const string BeforeBonusSuperWin = "BeforeBonusSuperWin";
    }
}
