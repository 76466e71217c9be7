/*
 * Tuning values for Slot115: the win delay, icon-id thresholds for the bush and stacked
 * animations, the stack row, fast-cash indexes and the reset text for the total win.
 */
namespace TelmeRia.Slot.Slot.Slot115
{
    public class Slot115Constants
    {
        public const int WinAnimationDelay = 3000;
        public const int MaxHighIconId = 15;
        public const int BushIconIndex = 11;
        public const int DifferenceSimpleIconId = 9;
        public const int StackedAnimPositionHeight = 0;

        public const int FastCashBushIndex = 21;
        public const int FastCashIconIndex = 20;

        public const string TotalWinStartValue = "0";
    }
}
