/*
 * Maps rock state names from the server to integer state codes, and several names share a code.
 */
namespace TelmeRia.Slot.Slot.Slot213
{
    public class Slot213IconsStateProvider
    {
        public int GetIconState(string state)
        {
            switch (state)
            {
                case "JUST_ADDED":
                    return 13;
                case "UN_BROKEN":
                    return 13;
                case "HALF_BROKEN":
                    return 14;
                case "BROKEN":
                    return 14;
                case "FULL_BROKEN":
                    return 15;
                // Any other name yields -1, and Slot213StickyIconsProvider.Update skips positions
                // with that value.
                default:
                    return -1;
            }
        }
    }
}
