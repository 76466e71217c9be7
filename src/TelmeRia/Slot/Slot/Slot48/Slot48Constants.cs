/*
 * Fixed values for slot 48: the scatter prompt text, the back button name, and the icon ids for
 * scatter, sticky wild and regular icons.
 */
namespace TelmeRia.Slot.Slot.Slot48
{
    internal class Slot48Constants
    {
        public static string ScatterInfoText = "PICK A BARREL!";
        public static string ScatterBackButtonName = "back_button";
        public static int ScatterIconId = 3;
        public static int StickyWildIconId = 13;
        public static int MinRegularIconId = 4;
        public static int MaxRegularIconId = 12;
    }
}
