/*
 * Maps an icon index: values up to 11 pass through, 21 becomes 20, and other larger values drop by
 * 9, so 12 becomes 3.
 */
namespace TelmeRia.Slot.Slot.Slot115
{
    internal class Slot115Utils
    {
        public static int CorrectIconId(int iconIndex)
        {
            if (iconIndex > 11)
            {
                if (iconIndex == 21)
                {
                    return 20;
                }
                return iconIndex - 9;
            }
            return iconIndex;
        }
    }
}
